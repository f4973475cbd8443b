using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Texts by language, read from Resources/GUI3D/Localization/&lt;language&gt;.xml (GUI3DLanguage
/// format) and looked up by the file section ("xml" attribute) and the text id. Until a language
/// is set it follows GameSettings.
/// </summary>
public class GUI3DLocalization
{
	private static GUI3DLocalization instance;

	private string currentLanguage;
	private string loadedLanguage;
	private Dictionary<string, string> texts;

	public static GUI3DLocalization Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GUI3DLocalization();
			}
			return instance;
		}
	}

	public string GetCurrentLanguage()
	{
		return currentLanguage ?? GameSettings.Instance.language;
	}

	/// <summary>
	/// Every GUI3DText in the scene is redrawn in the new language.
	/// </summary>
	public void SetCurrentLanguage(string language)
	{
		currentLanguage = language;
		foreach (GUI3DText text in Object.FindObjectsOfType<GUI3DText>(true))
		{
			text.RefreshText();
		}
	}

	/// <summary>
	/// An empty string when the text is missing.
	/// </summary>
	public string GetText(string xml, string id)
	{
		return GetText(xml, id, string.Empty);
	}

	public string GetText(string xml, string id, string defaultText)
	{
		if (loadedLanguage != GetCurrentLanguage())
		{
			loadedLanguage = GetCurrentLanguage();
			texts = Load(loadedLanguage);
		}
		string text;
		return texts.TryGetValue(xml + "." + id, out text) ? text : defaultText;
	}

	private static Dictionary<string, string> Load(string language)
	{
		Dictionary<string, string> texts = new Dictionary<string, string>();
		TextAsset file = Resources.Load<TextAsset>("GUI3D/Localization/" + language);
		if (file == null)
		{
			Debug.LogError("No localization file for " + language);
			return texts;
		}
		GUI3DLanguage content = (GUI3DLanguage)new XmlSerializer(typeof(GUI3DLanguage)).Deserialize(new StringReader(file.text));
		foreach (GUI3DTranslations xml in content.Xmls)
		{
			foreach (GUI3DTranslation translation in xml.Translations)
			{
				texts[xml.Xml + "." + translation.Id] = translation.Text;
			}
		}
		return texts;
	}
}
