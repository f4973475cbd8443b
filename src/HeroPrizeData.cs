/// <summary>
/// A hero won as a prize.
/// </summary>
public class HeroPrizeData
{
	public string AvatarId;
	public int Level;
	public int Quality;
	public bool Shiny;
	public int Personality;
}
