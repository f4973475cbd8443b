using UnityEngine;

/// <summary>
/// Portrait sprites. Callers pass a portrait id (the squad's portrait) or an icon name (a master
/// list entry's Icon); an id is first turned into its entry's icon.
/// </summary>
public class PlayerPortraitFactory : MonoBehaviorSingleton<PlayerPortraitFactory>
{
	private const string AssetDirectory = "Assets/Art/UI/Icons/Portraits/";

	public Sprite GetIcon(string portrait)
	{
		PlayerPortraitEntry entry = MasterList<PlayerPortraitsMasterList, PlayerPortraitEntry>.Instance.GetEntryById(portrait);
		return Resources.Load<Sprite>(AssetDirectory + (entry != null ? entry.Icon : portrait));
	}
}
