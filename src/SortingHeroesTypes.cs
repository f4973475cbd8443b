/// <summary>
/// Saved as an int in the settings, where 1 (Quality) is the default.
/// </summary>
public enum SortingHeroesTypes
{
	None,
	Quality,
	Faction,
	PowerRating
}
