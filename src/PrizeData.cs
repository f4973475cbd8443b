/// <summary>
/// A prize as shown to the player. Hero and rune prizes list what was won.
/// </summary>
public class PrizeData
{
	public PrizeType PrizeType;
	public string PrizeId;
	public int Amount;
	public HeroPrizeData[] HeroPrizes;
	public RuneData[] RunePrizes;
}
