// Stand-in for the Tapjoy ad network plug-in: the game's Tapjoy provider, answering through AdNetworkManager's
// Dispatch methods on its next Update as the network would. What the network has and what the user does are
// settings of the host (VideoAvailable, OfferWallAvailable, UserCompletes).
public class AdNetworkProviderTapjoy : AdNetworkProvider
{
	/// <summary>Whether the network has a reward video to give when one is requested.</summary>
	public static bool VideoAvailable;

	/// <summary>Whether the network has an offer wall to give when one is requested.</summary>
	public static bool OfferWallAvailable;

	/// <summary>Whether the user watches a shown video, or finishes a shown offer wall, to the end.</summary>
	public static bool UserCompletes;

	/// <summary>Set when the game asked for the push notifications permission.</summary>
	public static bool PushNotificationsPermissionRequested;

	private bool videoLoaded;
	private bool offerWallLoaded;
	private bool requestingVideo;
	private bool showingVideo;
	private bool requestingOfferWall;
	private bool showingOfferWall;

	public static void RequestPushNotificationsPermission()
	{
		PushNotificationsPermissionRequested = true;
	}

	protected override void OnInit()
	{
	}

	public override void Update()
	{
		if (requestingVideo)
		{
			requestingVideo = false;
			videoLoaded = VideoAvailable;
			manager.DispatchOnRewardVideoReceived(videoLoaded);
		}
		if (showingVideo)
		{
			showingVideo = false;
			videoLoaded = false;
			manager.DispatchOnLastRewardVideoShown(UserCompletes);
		}
		if (requestingOfferWall)
		{
			requestingOfferWall = false;
			offerWallLoaded = OfferWallAvailable;
			manager.DispatchOnOfferWallReceived(offerWallLoaded);
		}
		if (showingOfferWall)
		{
			showingOfferWall = false;
			offerWallLoaded = false;
			manager.DispatchOnLastOfferWallShown(UserCompletes);
		}
	}

	public override bool IsInitialized()
	{
		return true;
	}

	public override void UpdateUserFromPlayerData()
	{
	}

	public override void OnEnable()
	{
	}

	public override void OnDisable()
	{
	}

	public override bool IsRewardVideoAvailable()
	{
		return videoLoaded;
	}

	public override void RequestRewardVideo()
	{
		requestingVideo = true;
	}

	public override void ShowLastRewardVideo()
	{
		showingVideo = true;
	}

	public override bool IsOfferWallAvailable()
	{
		return offerWallLoaded;
	}

	public override void RequestOfferWall()
	{
		requestingOfferWall = true;
	}

	public override void ShowLastOfferWall()
	{
		showingOfferWall = true;
	}

	public override void PauseCacheDownloads()
	{
	}

	public override void ResumeCacheDownloads()
	{
	}

	public override void TrackInAppPurchase(IAPProduct product)
	{
	}
}
