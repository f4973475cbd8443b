public class RuneSetEntry : MasterListEntry
{
	/// <summary>
	/// Localization key in the "RuneSets" section; its {0} is the number of runes needed, {1} the Bonus.
	/// </summary>
	public string Description;
	public int Pieces;
	public int Bonus;

	public string GetNiceDescription()
	{
		return string.Format(GUI3DLocalization.Instance.GetText("RuneSets", Description, Description), Pieces, Bonus);
	}
}
