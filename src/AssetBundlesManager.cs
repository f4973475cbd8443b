/*
 * Downloads platform-specific asset bundles, keeps them loaded and hands out their prefabs.
 * StartDownload starts a coroutine chain in a fixed order: fetch the version string from the game
 * server, fetch the manifest whose name includes that version, rebuild the bundle table and
 * priority list, load the bundles already in the cache, then download the rest with retries. The
 * lookup methods read knownAssetBundles, which is empty until the manifest arrives, and they
 * lowercase the requested name. In the editor with useAssetBundlesInEditor off, nothing is
 * fetched, and the download is reported complete at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetBundlesManager : MonoBehaviorSingleton<AssetBundlesManager>
{
	public string iosManifestFileName = "ios";
	public string androidManifestFileName = "android";
	public string webplayerManifestFileName = "webplayer";
	public string webglManifestFileName = "webgl";
	public string iosUrlRoot;
	public string androidUrlRoot;
	public string webplayerUrlRoot;
	public string webglUrlRoot;

	/// <summary>
	/// Null until the server answers, and DownloadVersionNumber loops while it is null. It is never
	/// reset, so a later StartDownload reuses the first version without asking again.
	/// </summary>
	private string version;

	public bool useAssetBundlesInEditor;
	public bool editorPauseDownload;
	public bool showDownloadingInfo;
	public bool showLogs;

	/// <summary>
	/// Like version, it is never reset, so the manifest is downloaded once and later runs reuse it.
	/// </summary>
	private AssetBundleManifest manifest;

	// Internal
	private Dictionary<string, AssetBundleInfo> knownAssetBundles = new Dictionary<string, AssetBundleInfo>();
	/// <summary>
	/// Asset bundles ordered by download priority
	/// </summary>
	private List<string> assetBundlesNamesPriorized;
	/// <summary>
	/// Set from the manifest's bundle count; progress divides assetBundlesDownloaded by it.
	/// </summary>
	private int assetBundlesCount;
	private int assetBundlesDownloaded;
	
	// For GUI progress info
	private float downloadProgress;
	private bool downloadComplete;
	private bool downloadStarted;
	private bool cacheLoadedComplete;
	private string currentBundle = string.Empty;

	/// <summary>
	/// A percent: 0 at start, 10 once the manifest is in, then 10 plus 90 times the loaded
	/// fraction, and 100 when finished.
	/// </summary>
	public float DownloadProgress
	{
		get { return downloadProgress; }
	}

	public bool IsDownloadStarted
	{
		get { return downloadStarted; }
	}

	public bool IsDownloadComplete
	{
		get { return downloadComplete; }
	}

	public string CurrentBundle
	{
		get { return currentBundle; }
	}

	public bool IsCacheLoadedComplete
	{
		get { return cacheLoadedComplete; }
	}
	
	// For GUI style
	public GUIStyle guiStyle;
	
	public void StartDownload()
	{
		downloadComplete = false;
		cacheLoadedComplete = false;
		downloadStarted = true;
		// Ad cache downloads stay paused for the whole bundle download; both branches below resume
		// them when they finish.
		AdNetworkManager.Instance.PauseCacheDownloads();
		
		// Editor shortcut: bundles are not used, so every flag is set to done straight away.
		if ( Application.isEditor && useAssetBundlesInEditor == false )
		{
			cacheLoadedComplete = true;
			downloadComplete = true;
			downloadProgress = 100f;
			AdNetworkManager.Instance.ResumeCacheDownloads();
		}
		else
		{
			StartCoroutine( DownloadManifest() );
		}
	}
	
	/// <summary>
	/// Returns null in the editor shortcut mode, for an unknown bundle, or while the bundle is not
	/// loaded; prefabName is passed on unchanged.
	/// </summary>
	public GameObject GetPrefab( string assetBundleName, string prefabName )
	{
		if ( Application.isEditor && useAssetBundlesInEditor == false )
		{
			return null;
		}
		
		assetBundleName = assetBundleName.ToLowerInvariant();
		if ( knownAssetBundles.ContainsKey( assetBundleName ) == false )
		{
			return null;
		}
		
		AssetBundleInfo bundle = knownAssetBundles[assetBundleName];
		if ( bundle.assetBundle == null )
		{
			return null;
		}
		
		GameObject go = bundle.assetBundle.LoadAsset<GameObject>( prefabName );
		return go;
	}

	/// <summary>
	/// modelId has the form "bundle/asset"; for "Heroes/Knight" it checks the loaded bundle
	/// "heroes" for "Knight". An unknown bundle logs an error and returns true. With no editor
	/// check, the editor shortcut mode, where the table is empty, always lands there.
	/// </summary>
	public bool IsHeroDownloaded( string modelId )
	{
		string[] split = modelId.Split( '/' );
		string bundleName = split[0];
		string assetName = split[1];
		bundleName = bundleName.ToLowerInvariant();
		if ( knownAssetBundles.ContainsKey( bundleName ) == false )
		{
			Debug.LogError( modelId + " isn't an asset bundle" );
			return true;
		}

		AssetBundleInfo bundle = knownAssetBundles[bundleName];
		if ( bundle.assetBundle == null )
		{
			return false;
		}

		return bundle.assetBundle.Contains( assetName );
	}

	/// <summary>
	/// Return true when the asset bundle is known but not loaded yet, false otherwise
	/// </summary>
	/// <param name="assetBundleName">The hero asset bundle name</param>
	public bool HasToDownloadBundle( string assetBundleName )
	{
		// With no bundles used in the editor, nothing ever needs downloading.
		if ( Application.isEditor && useAssetBundlesInEditor == false )
		{
			return false;
		}
		
		assetBundleName = assetBundleName.ToLowerInvariant();
		if ( knownAssetBundles.ContainsKey( assetBundleName ) == false )
		{
			return false;
		}
		
		AssetBundleInfo bundle = knownAssetBundles[assetBundleName];
		if ( bundle.assetBundle == null )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unlike GetPrefab, this logs errors, and it returns null for a bundle that is known but not
	/// loaded yet.
	/// </summary>
	public AssetBundle GetAssetBundle( string assetBundleName )
	{
		if ( Application.isEditor && useAssetBundlesInEditor == false )
		{
			Debug.LogError( "Don't use AssetBundleManager.GetAssetBundle() in the editor if useAssetBundlesInEditor is false" );
			return null;
		}

		assetBundleName = assetBundleName.ToLowerInvariant();
		if ( knownAssetBundles.ContainsKey( assetBundleName ) == false )
		{
			Debug.LogError( "Unknown asset bundle: " + assetBundleName );
			return null;
		}
		AssetBundleInfo bundle = knownAssetBundles[assetBundleName];
		return bundle.assetBundle;
	}
	
	/// <summary>
	/// The editor always uses the web player root, whatever the build target; any platform not
	/// listed gets an empty string instead of a bare asset name.
	/// </summary>
	string GetAssetURL( string assetName )
	{
		string assetURL;

		if ( Application.isEditor )
		{
			assetURL = webplayerUrlRoot;
		}
		else if ( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			assetURL = iosUrlRoot;
		}
		else if ( Application.platform == RuntimePlatform.Android )
		{
			assetURL = androidUrlRoot;
		}
		else if ( Application.platform == RuntimePlatform.WebGLPlayer )
		{
			assetURL = webglUrlRoot;
		}
		else if ( Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer )
		{
			assetURL = webplayerUrlRoot;
		}
		else
		{
			return string.Empty;
		}
		
		return assetURL + assetName;
	}
	
	/// <summary>
	/// Uses the same platform choice as GetAssetURL and stays empty for the other platforms.
	/// </summary>
	string GetMainManifestURL()
	{
		string manifestURL = string.Empty;

		if ( Application.isEditor )
		{
			manifestURL = webplayerUrlRoot + webplayerManifestFileName;
		}
		else if ( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			manifestURL = iosUrlRoot + iosManifestFileName;
		}
		else if ( Application.platform == RuntimePlatform.Android )
		{
			manifestURL = androidUrlRoot + androidManifestFileName;
		}
		else if ( Application.platform == RuntimePlatform.WebGLPlayer )
		{
			manifestURL = webglUrlRoot + webglManifestFileName;
		}
		else if ( Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer )
		{
			manifestURL = webplayerUrlRoot + webplayerManifestFileName;
		}
		
		return manifestURL;
	}

	/// <summary>
	/// Drops the last path segment of the game server URL, so "a/b/game" becomes
	/// "a/b/getAssetBundleVersion?..." with the platform and client version as query values.
	/// </summary>
	string GetVersionURL()
	{
		// Use the gameserver url as a base for version url
		string gameServerUrl = GameData.Instance.GetGameServerURL();
		int i = gameServerUrl.LastIndexOf( '/' );
		string rootUrl = gameServerUrl.Substring( 0, i );
		string versionUrl = rootUrl + "/getAssetBundleVersion?platformId=" + AccountServer.GetPlatformId() + "&clientVersion=" + VersionManager.GetClientVersion();

		return versionUrl;
	}
	
	// returns asset bundle name without _HASH at the end
	static string RemoveHashFromAssetBundleName( string assetBundleName )
	{
		// For "heroes_3fa2" the name becomes "heroes".
		int i = assetBundleName.LastIndexOf( '_' );
		// A name with no underscore, or with only a leading one (i == 0), is kept unchanged.
		if ( i > 0 )
		{
			assetBundleName = assetBundleName.Substring( 0, i );
		}
		return assetBundleName;
	}
	
	IEnumerator DownloadManifest()
	{
		downloadProgress = 0;
		downloadComplete = false;
		assetBundlesCount = 0;
		assetBundlesDownloaded = 0;
		
		if ( showLogs )
		{
			Debug.Log( "Starting asset bundles download" ); 
		}
		// The cache must be ready before the IsVersionCached and LoadFromCacheOrDownload calls
		// made later.
		while ( Caching.ready == false )
		{
			yield return null;
		}
		
		if ( showLogs )
		{
			Debug.Log( "Caching enabled: " + enabled ); 
		}

		// The order matters: the manifest URL embeds the version, the priority list needs the
		// manifest, and the cache pass runs before the network pass so that stored bundles are
		// available first.
		yield return DownloadVersionNumber();
		yield return DownloadMainManifestFile();
		// The first 10 percent covers version and manifest; the bundles share the other 90.
		downloadProgress = 10f;
		
		UpdateAssetBundlesPriority();
		
		yield return LoadExistingAssetBundlesInCache();
		
		yield return DownloadAssetBunbdles();
		
		if ( showLogs )
		{
			Debug.Log( "All asset bundle files downloaded / updated" );
		}

		downloadProgress = 100f;
		downloadComplete = true;
		AdNetworkManager.Instance.ResumeCacheDownloads();
	}

	private IEnumerator DownloadVersionNumber()
	{
		while(version == null)
		{
			// A random query value makes each retry URL differ, so intermediate caches don't serve
			// an old answer.
			string versionUrl = GetVersionURL() + "&ignoreCache=" + Random.Range( 0, 9999999 );

			if ( showLogs )
			{
				Debug.Log( "Downloading version from: " + versionUrl );
			}
			
			using ( WWW www = new WWW( versionUrl ) )
			{
				yield return www;
				
				if ( string.IsNullOrEmpty( www.error ) == false )
				{
					Debug.LogWarning( "WWW version download had an error:" + www.error + ", will retry" );
				}
				else if ( string.IsNullOrEmpty( www.text ))
				{
					Debug.LogError( "Empty version received from server" );
				}
				else
				{
					version = www.text;
					// Line breaks are removed because the version is inserted into the manifest
					// URL.
					version = version.Replace("\n", string.Empty).Replace("\r", string.Empty);
					if ( showLogs )
					{
						Debug.Log( "Version received: " + www.text );
					}
				}
			}

			if(version == null)
			{
				Debug.Log ("Waiting 10 seconds before retrying version download..");
				// Unscaled time keeps the 10-second wait real even when Time.timeScale is 0.
				float waitingTime = 10;
				while ( waitingTime >= 0 )
				{
					yield return null;
					waitingTime -= Time.unscaledDeltaTime;
				}
			}
		}
	}

	IEnumerator DownloadMainManifestFile()
	{
		while ( manifest == null )
		{
			// The resulting URL looks like "<root><manifest file>-<version>?ignoreCache=<n>".
			string manifestUrl = GetMainManifestURL() + "-" + version + "?ignoreCache=" + Random.Range( 0, 9999999 );
			
			if ( showLogs )
			{
				Debug.Log( "Downloading asset bundles manifest file from: " + manifestUrl );
			}
			
			using ( WWW www = new WWW( manifestUrl ) )
			{
				yield return www;
				
				if ( string.IsNullOrEmpty( www.error ) == false )
				{
					Debug.LogWarning( "WWW manifest download had an error:" + www.error );
				}
				else if ( www.assetBundle == null )
				{
					Debug.LogError( "Missing asset bundle file in " + manifestUrl);
				}
				else if ( www.assetBundle.LoadAsset<AssetBundleManifest>( "assetbundlemanifest" ) == null )
				{
					Debug.LogError( "Asset bundle file " + manifestUrl + " doesn't contain an 'assetbundlemanifest'" );
					www.assetBundle.Unload( false );
				}
				else
				{
					if ( showLogs )
					{
						Debug.Log( "Manifest file downloaded" );
					}
					AssetBundle bundle = www.assetBundle;
					manifest = bundle.LoadAsset<AssetBundleManifest>( "assetbundlemanifest" );
					// Unload(false) frees the bundle but keeps the already loaded manifest object
					// usable.
					bundle.Unload( false );
				}
			}
			
			if ( manifest == null )
			{
				if ( showLogs )
				{
					Debug.Log ("Waiting 10 seconds before retrying manifest file download..");
				}
				float waitingTime = 10;
				while ( waitingTime >= 0 )
				{
					yield return null;
					waitingTime -= Time.unscaledDeltaTime;
				}
			}
		}

		assetBundlesCount = manifest.GetAllAssetBundles().Length;
	}
	
	// Updates asset bundles priority and creates an up to date list of known asset bundles
	void UpdateAssetBundlesPriority()
	{
		// Cleared each run, so bundles dropped from the manifest disappear from the table.
		knownAssetBundles.Clear();

		// read priorities list
		TextAsset assetBundlesPriority = Resources.Load<TextAsset>( "AssetBundlesPriority" );
		if ( assetBundlesPriority != null )
		{
			// The resource lists one bundle name per line, highest priority first.
			assetBundlesNamesPriorized = new List<string>( assetBundlesPriority.text.Split( '\n' ) );
		}
		else
		{
			assetBundlesNamesPriorized = new List<string>();
		}

		string[] assetBundlesNames = manifest.GetAllAssetBundles();
		foreach(string originalName in assetBundlesNames)
		{
			string name = RemoveHashFromAssetBundleName( originalName );
			// Dictionary.Add throws if two manifest names reduce to the same name once the suffix
			// is removed.
			knownAssetBundles.Add( name, new AssetBundleInfo( originalName, manifest.GetAssetBundleHash( originalName ) ) );

			// if the asset bundles wasn't in the list, add it at the end
			if ( assetBundlesNamesPriorized.Contains( name ) == false )
			{
				assetBundlesNamesPriorized.Add( name );
			}
		}
		
		// Walks backwards so that RemoveAt does not shift entries that have not been checked yet.
		for ( int i = assetBundlesNamesPriorized.Count - 1; i >= 0; i-- )
		{
			if ( knownAssetBundles.ContainsKey( assetBundlesNamesPriorized[i] ) == false )
			{
				Debug.LogWarning( "Missing asset bundle " + assetBundlesNamesPriorized[i] + " in known asset bundles" );
				assetBundlesNamesPriorized.RemoveAt( i );
			}
		}
	}

	/// <summary>
	/// Load every asset bundle file that is already in the cache
	/// </summary>
	IEnumerator LoadExistingAssetBundlesInCache()
	{
		// Only bundles whose hash version is already cached are loaded here; the rest wait for
		// DownloadAssetBunbdles. A failed load retries immediately, with no delay.
		for ( int i = 0; i < assetBundlesNamesPriorized.Count; i++ )
		{
			AssetBundleInfo bundleInfo = knownAssetBundles[assetBundlesNamesPriorized[i]];

			string bundleUrl = GetAssetURL( bundleInfo.name );
			currentBundle = bundleInfo.name;

			if(Caching.IsVersionCached(bundleUrl, bundleInfo.hash))
			{
				Caching.MarkAsUsed(bundleUrl, bundleInfo.hash);
				AssetBundle bundle = null;
				while ( bundle == null )
				{
					if ( showLogs )
					{
						Debug.Log("Loading asset from cache " + bundleUrl);
					}
					// Load asset from cache, or download it if necessary
					using ( WWW www = WWW.LoadFromCacheOrDownload( GetAssetURL( bundleInfo.name ), bundleInfo.hash ) )
					{
						// Wait for download to complete
						yield return www;
						
						// Handle errors
						if ( string.IsNullOrEmpty( www.error ) == false )
						{
							Debug.LogWarning( "WWW download had an error:" + www.error + ", will retry" );
						}
						else if ( www.assetBundle == null )
						{
							Debug.LogError( "Missing asset bundle file in " + bundleUrl );
						}
						else
						{
							if ( showLogs )
							{
								Debug.Log( "Asset file " + bundleUrl + " loaded from cache" );
							}
							
							// assign the result
							bundle = www.assetBundle;
							assetBundlesDownloaded++;
							// With 4 bundles, the first one loaded gives 10 + 1 * 90 / 4 = 32.5
							// percent.
							downloadProgress = 10f + assetBundlesDownloaded * 90f / assetBundlesCount;
						}
					}
				}
				bundleInfo.assetBundle = bundle;
			}
		}
		// Set even when nothing was cached, once every priority entry has been checked.
		cacheLoadedComplete = true;
	}

	/// <summary>
	/// Load every asset bundle file from priority list, or download if missing
	/// </summary>
	IEnumerator DownloadAssetBunbdles()
	{
		for ( int i = 0; i < assetBundlesNamesPriorized.Count; i++ )
		{
			AssetBundleInfo bundleInfo = knownAssetBundles[assetBundlesNamesPriorized[i]];
			
			string bundleUrl = GetAssetURL( bundleInfo.name );
			currentBundle = bundleInfo.name;
			
			// Skips bundles the cache pass has already loaded, so each one counts once toward
			// progress.
			if ( bundleInfo.assetBundle != null )
			{
				continue;
			}
			
			AssetBundle bundle = null;
			while ( bundle == null )
			{
				// Editor-only switch that holds the download between bundles and retries.
				while ( Application.isEditor && editorPauseDownload )
				{
					yield return null;
				}
				if ( showLogs )
				{
					Debug.Log("Downloading asset " + bundleUrl);
				}
				// Load asset from cache, or download it if necessary
				using ( WWW www = WWW.LoadFromCacheOrDownload( GetAssetURL( bundleInfo.name ), bundleInfo.hash ) )
				{
					// Wait for download to complete
					yield return www;

					// Handle errors
					if ( string.IsNullOrEmpty( www.error ) == false )
					{
						Debug.LogWarning( "WWW download had an error:" + www.error + ", will retry" );
					}
					else if ( www.assetBundle == null )
					{
						Debug.LogError( "Missing asset bundle file in " + bundleUrl );
					}
					else
					{
						if ( showLogs )
						{
							Debug.Log( "Asset file " + bundleUrl + " downloaded" );
						}
						
						// Marks the new version as used in the cache, as the cache pass does for
						// stored bundles.
						Caching.MarkAsUsed( bundleUrl, bundleInfo.hash );

						// assign the result
						bundle = www.assetBundle;
						assetBundlesDownloaded++;
						downloadProgress = 10f + assetBundlesDownloaded * 90f / assetBundlesCount;
					}
				}
				
				if ( bundle == null )
				{
					if ( showLogs )
					{
						Debug.Log ("Waiting 2 seconds before retrying asset file download..");
					}
					// Retries a failed asset file after 2 seconds of unscaled time, which is
					// shorter than the 10 seconds used for version and manifest.
					float waitingTime = 2;
					while ( waitingTime >= 0 )
					{
						yield return null;
						waitingTime -= Time.unscaledDeltaTime;
					}
				}
			}
			bundleInfo.assetBundle = bundle;
		}
	}

	public void UnloadAssetBundles()
	{
		foreach(AssetBundleInfo bundleInfo in knownAssetBundles.Values)
		{
			if(bundleInfo.assetBundle != null)
			{
				// Unload(true) also destroys objects already loaded from each bundle.
				bundleInfo.assetBundle.Unload(true);
			}
		}
	}
	
	void OnGUI()
	{
		if ( showDownloadingInfo )
		{
			// A 350 by 100 box at the top-right of the screen, 50 pixels down.
			Rect r = new Rect( Screen.width - 350, 50, 350, 100 );
			if ( IsDownloadComplete )
			{
				GUI.Label( r, "Download complete", guiStyle );
			}
			else if ( downloadStarted )
			{

				// Shows the raw float, for example "32.5%", and the name of the bundle last
				// visited.
				GUI.Label( r, "Download progress: " + DownloadProgress + "%" + '\n' + "Current bundle: " + currentBundle, guiStyle );
			}
			else
			{
				GUI.Label( r, "Download not started", guiStyle );
			}
		}
	}
}
