/// <summary>
/// Opens the hero info screen on the hero view that was clicked.
/// </summary>
public class TeamHeroInfoScreenParameters : GUI3DScreenParameters
{
	public HeroView heroView;

	public TeamHeroInfoScreenParameters(HeroView heroView)
	{
		this.heroView = heroView;
	}
}
