public class LuckyStoneEntry : MasterListEntry
{
	/// <summary>
	/// Localization key in the "LuckyStones" section; its {0} is the Bonus.
	/// </summary>
	public string Description;
	public int Bonus;

	public string GetNiceDescription()
	{
		return string.Format(GUI3DLocalization.Instance.GetText("LuckyStones", Description, Description), Bonus);
	}
}
