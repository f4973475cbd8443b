/// <summary>
/// A price in gold and gems; the constructor sets both.
/// </summary>
public class PriceData
{
	public int Gold;
	public int Gems;

	public PriceData(int gold, int gems)
	{
		Gold = gold;
		Gems = gems;
	}
}
