/// <summary>
/// A localized text passed where text is expected; it is looked up each time ToString runs, so it
/// follows the current language.
/// </summary>
public class GUI3DLocalizationTextProxy
{
	private string xml;
	private string id;
	private string defaultText;

	public GUI3DLocalizationTextProxy(string xml, string id, string defaultText = "")
	{
		this.xml = xml;
		this.id = id;
		this.defaultText = defaultText;
	}

	public override string ToString()
	{
		return GUI3DLocalization.Instance.GetText(xml, id, defaultText);
	}
}
