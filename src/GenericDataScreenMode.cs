/// <summary>
/// Screen modes; Default is the only one.
/// </summary>
public enum GenericDataScreenMode
{
	Default
}
