/// <summary>
/// A rune the player owns or wins.
/// </summary>
public class RuneData
{
}
