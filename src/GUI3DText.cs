using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A label. With an id its text is the localized text xml.id, whose "{0}", "{1}" ... are filled by
/// SetTags and "{name}" by SetTag; without one it is the tags themselves, separated by spaces.
/// </summary>
public class GUI3DText : MonoBehaviour
{
	public string xml;
	public string id;

	private object[] tags = new object[0];
	private Dictionary<string, string> namedTags = new Dictionary<string, string>();

	public string text { get; private set; }

	public void Awake()
	{
		RefreshText();
	}

	public void SetTags(params object[] tags)
	{
		this.tags = tags;
		RefreshText();
	}

	public void SetTag(string name, string value)
	{
		namedTags[name] = value;
		RefreshText();
	}

	public void RefreshText()
	{
		if (string.IsNullOrEmpty(id))
		{
			text = string.Join(" ", tags);
			return;
		}
		string result = GUI3DLocalization.Instance.GetText(xml, id, id);
		for (int i = 0; i < tags.Length; i++)
		{
			result = result.Replace("{" + i + "}", System.Convert.ToString(tags[i]));
		}
		foreach (KeyValuePair<string, string> tag in namedTags)
		{
			result = result.Replace("{" + tag.Key + "}", tag.Value);
		}
		text = result;
	}
}
