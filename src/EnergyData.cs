using System;

/// <summary>
/// One energy: Amount at server time Time, refilling one point every RefillSeconds up to Max.
/// Energy above Max (from prizes) stays until spent.
/// </summary>
public class EnergyData
{
	public int Amount;
	public int Max;
	public int RefillSeconds;
	public int Time;

	public int GetAmount(int serverTime)
	{
		if (Amount >= Max)
		{
			return Amount;
		}
		return Math.Min(Max, Amount + (serverTime - Time) / RefillSeconds);
	}

	public int GetSecondsToFill(int serverTime)
	{
		return Math.Max(0, Time + (Max - Amount) * RefillSeconds - serverTime);
	}
}
