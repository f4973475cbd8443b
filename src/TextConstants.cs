/// <summary>
/// Shared text keys; the files only name it in a using alias.
/// </summary>
public static class TextConstants
{
}
