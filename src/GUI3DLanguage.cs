/*
 * XmlSerializer classes for a root "xmls" element carrying a language attribute, which holds
 * "localization" entries with an xml attribute, each listing "locale" items with id, text and
 * scale.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class GUI3DTranslation
{
	[XmlAttribute("id")] 
	public string Id;

	[XmlAttribute("text")] 
	public string Text;

	/// <summary>
	/// Scale stays 1.0 when the attribute is missing from the XML.
	/// </summary>
	[XmlAttribute("scale")] 
	public float Scale = 1.0f;
}

[Serializable]
[XmlRoot("localization")]
public class GUI3DTranslations
{
	[XmlArray("locales")]
	[XmlArrayItem("locale")]
	public GUI3DTranslation[] Translations { get; set; }

	[XmlAttribute("xml")] 
	public string Xml;
}

[Serializable]
[XmlRoot("xmls")]
public class GUI3DLanguage
{
    [XmlArray("localizations")]
    [XmlArrayItem("localization")]
    public GUI3DTranslations[] Xmls { get; set; }

	[XmlAttribute("language")] 
	public string Language;
}
