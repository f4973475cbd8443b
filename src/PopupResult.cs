/// <summary>
/// The button a popup was closed with. Confirm is another name for Yes: the same confirmation
/// popup is read as Yes by some callers and as Confirm by others.
/// </summary>
public enum PopupResult
{
	Ok,
	Yes,
	No,
	Cancel,
	Confirm = Yes
}
