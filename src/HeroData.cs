/// <summary>
/// A plain hero record. The constructor sets only Id, and each setter assigns its one field and
/// does nothing else. Faction and PowerRating have no setter and are assigned directly.
/// </summary>
public class HeroData
{
	public int Id;
	public string AvatarId;
	public string Faction;
	public int Level;
	public int Quality;
	public bool Shiny;
	public int Personality;
	public int PowerRating;

	public HeroData(int id)
	{
		Id = id;
	}

	public void SetAvatarId(string avatarId)
	{
		AvatarId = avatarId;
	}

	public void SetLevel(int level)
	{
		Level = level;
	}

	public void SetQuality(int quality)
	{
		Quality = quality;
	}

	public void SetShiny(bool shiny)
	{
		Shiny = shiny;
	}

	public void SetPersonality(int personality)
	{
		Personality = personality;
	}
}
