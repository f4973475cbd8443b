using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Entries read from Resources/MasterData/&lt;name&gt;.json, a JSON array of objects each handed to
/// MasterListEntry.InitFromJson as a Hashtable (objects as Hashtable, arrays as ArrayList, whole
/// numbers as long, other numbers as double). Instance is created on first access; OnInit runs once
/// the entries are loaded.
/// </summary>
public class MasterList<TList, TEntry> where TList : MasterList<TList, TEntry>, new() where TEntry : MasterListEntry, new()
{
	private static TList instance;

	public List<TEntry> Entries = new List<TEntry>();

	public static TList Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new TList();
			}
			return instance;
		}
	}

	protected MasterList(string name)
	{
		using (JsonDocument document = JsonDocument.Parse(Resources.Load<TextAsset>("MasterData/" + name).text))
		{
			foreach (object item in (ArrayList)ToObject(document.RootElement))
			{
				TEntry entry = new TEntry();
				entry.InitFromJson((Hashtable)item);
				Entries.Add(entry);
			}
		}
		OnInit();
	}

	public TEntry GetEntryById(string id)
	{
		return Entries.Find(x => x.Id == id);
	}

	protected virtual void OnInit()
	{
	}

	private static object ToObject(JsonElement element)
	{
		switch (element.ValueKind)
		{
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach (JsonProperty property in element.EnumerateObject())
			{
				table[property.Name] = ToObject(property.Value);
			}
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in element.EnumerateArray())
			{
				list.Add(ToObject(item));
			}
			return list;
		case JsonValueKind.String:
			return element.GetString();
		case JsonValueKind.Number:
			long number;
			return element.TryGetInt64(out number) ? (object)number : element.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}
}
