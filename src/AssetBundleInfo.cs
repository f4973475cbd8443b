using UnityEngine;

/// <summary>
/// A bundle named in the manifest, its version hash, and the bundle once loaded.
/// </summary>
public class AssetBundleInfo
{
	public string name;
	public Hash128 hash;
	public AssetBundle assetBundle;

	public AssetBundleInfo(string name, Hash128 hash)
	{
		this.name = name;
		this.hash = hash;
	}
}
