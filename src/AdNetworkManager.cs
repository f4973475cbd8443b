using UnityEngine;
using System;

/// <summary>
/// Manages the interactions with external ad-network providers for "free" advertisement playback.
/// </summary>
public class AdNetworkManager : MonoBehaviorSingleton<AdNetworkManager>
{
    #region public methods / properties
    
    /// <summary>
    /// Gets the network provider object adapter.
    /// </summary>
    /// <value>The network provider.</value>
    public AdNetworkProvider Provider { get { return provider; } }

    /// <summary>
    /// Returns true if the reward-video is actually available to watch, false otherwise.
    /// </summary>
    /// <value><c>true</c> if reward video available; otherwise, <c>false</c>.</value>
    public bool RewardVideoAvailable { get { return provider.IsRewardVideoAvailable(); } }

    /// <summary>
    /// Gets a value indicating whether this AdNetworkProvider is initializing.
    /// </summary>
    /// <value><c>true</c> if initializing; otherwise, <c>false</c>.</value>
    public bool Initializing { get { return initializing; } }

    /// <summary>
    /// Gets a value indicating whether this AdNetworkProvider is busy executing any operation.
    /// </summary>
    /// <value><c>true</c> if busy; otherwise, <c>false</c>.</value>
    public bool Busy
    { 
        get 
        { 
            // Any one pending request, pending show or unfinished initialization blocks every
            // other entry point, so only one ad operation runs at a time.
            return receivingVideoReward || showingLastVideoReward || receivingOfferWall || showingLastOfferWall || Initializing; 
        } 
    }

    /// <summary>
    /// Returns true if the AdNetworkProvider is available to play other provided ads.
    /// </summary>
    /// <value><c>true</c> if available; otherwise, <c>false</c>.</value>
    public bool Available
    {
        get { return !Busy; }
    }

    /// <summary>
    /// Makes the AdNetwork provider to update the user data from last player data.
    /// </summary>
    public void UpdateUserFromPlayerData()
    {
        provider.UpdateUserFromPlayerData();
    }

    /// <summary>
    /// Call from Unity's OnEnable().
    /// </summary>
    public void OnEnable()
    {
        provider.OnEnable ();
    }

    /// <summary>
    /// Call from Unity's OnDisable().
    /// </summary>
    public void OnDisable()
    {
        provider.OnDisable ();
    }

    /// <summary>
    /// Requests the reward video from the AdNetworkProvider, so it can be available on demand
    /// and the transition for other purposes can be as smooth as possible.
    /// </summary>
    /// <param name="onRewardVideoReceived">Callback to be called when the video is ready to be played on demand.</param>
    public void RequestRewardVideo(Action<bool> onRewardVideoReceived)
    {
        if (!Available)
        {
            if (onRewardVideoReceived != null)
                onRewardVideoReceived(false);
            return;
        }
        
        // A video already cached answers true at once and does not mark the manager busy.
        if (provider.IsRewardVideoAvailable ())
        {
            if (onRewardVideoReceived != null)
                onRewardVideoReceived (true);
        }
        else
        {
            // The callback is stored before the provider call because a provider may dispatch
            // synchronously inside RequestRewardVideo, as the dummy does; stored afterwards, it
            // would never be called.
            this.onRewardVideoReceived = onRewardVideoReceived;
            // Set before calling the provider so that a synchronous dispatch clears it; setting it
            // after the call would leave the manager Busy for good.
            receivingVideoReward = true;
            provider.RequestRewardVideo();
        }
    }

    /// <summary>
    /// Shows the last reward video if its available.
    /// </summary>
    /// <param name="onLastRewardVideoShown">Callback to be called when the video has been completely shown.</param>
    public void ShowLastRewardVideo(Action<bool> onLastRewardVideoShown)
    {
        if (!Available)
        {
            if (onLastRewardVideoShown != null)
                onLastRewardVideoShown(false);
            return;
        }

        if (provider.IsRewardVideoAvailable ())
        {
            // The flag and callback must be set before ShowLastRewardVideo because the provider
            // may report completion during that call.
            showingLastVideoReward = true;
            this.onLastRewardVideoShown = onLastRewardVideoShown;
            provider.ShowLastRewardVideo();
        }
        else
        {
            // Reaching this branch means no video is cached; the caller still gets false so it is
            // not left waiting.
            Debug.LogError("AdNetworkManager.ShowLastRewardVideo(): No video to show!, don't forget to call RequestRewardVideo()");
            if (onLastRewardVideoShown != null)
                onLastRewardVideoShown(false);
        }
    }

    /// <summary>
    /// Requests the offer wall from the AdNetworkProvider, so it can be available on demand
    /// and the transition for other purposes can be as smooth as possible.
    /// </summary>
    /// <param name="onOfferWallReceived">Callback to be called when the offer wall is ready to be shown on demand.</param>
    public void RequestOfferWall(Action<bool> onOfferWallReceived)
    {
        if (!Available)
        {
            if (onOfferWallReceived != null)
                onOfferWallReceived (false);
            return;
        }
        
        // An offer wall already cached answers true at once, without a request.
        if (provider.IsOfferWallAvailable ())
        {
            if (onOfferWallReceived != null)
                onOfferWallReceived (true);
        }
        else
        {
            // Stored before the provider call, since DispatchOnOfferWallReceived may run during
            // RequestOfferWall.
            this.onOfferWallReceived = onOfferWallReceived;
            receivingOfferWall = true;
            provider.RequestOfferWall();
        }
    }

    /// <summary>
    /// Shows the last offer wall if its available.
    /// </summary>
    /// <param name="onLastOfferWallShown">Callback to be called when the offer wall has been completely shown.</param>
    public void ShowLastOfferWall(Action<bool> onLastOfferWallShown)
    {
        if (!Available)
        {
            if (onLastOfferWallShown != null)
                onLastOfferWallShown(false);
            return;
        }

        if (provider.IsOfferWallAvailable ())
        {
            // Flag and callback are set before the provider call for the same reason as the reward
            // video show path.
            showingLastOfferWall = true;
            this.onLastOfferWallShown = onLastOfferWallShown;
            provider.ShowLastOfferWall();
        }
        else
        {
            Debug.LogError("AdNetworkManager.ShowLastOfferWall(): No offer wall to show!, don't forget to call RequestOfferWall()");
            if (onLastOfferWallShown != null)
                onLastOfferWallShown(false);
        }
    }

    /// <summary>
    /// Dispatches the OnVideoRewardClosed event. Call from the network-provider object adapter.
    /// </summary>
    /// <param name="res">If set to <c>true</c> the ad watch was 100% completed and reward can be given to the player.</param>
    public void DispatchOnVideoRewardClosed(bool res)
    {
        if (onVideoRewardClosed != null)
        {
            // The callback is cleared before it is invoked, so a callback that starts a new
            // operation can store its own callback without that being wiped afterwards, and a
            // repeated dispatch cannot call it twice.
            Action<bool> tempOnRewardClosed = onVideoRewardClosed;
            onVideoRewardClosed = null;
            tempOnRewardClosed(res);
        }
    }

    /// <summary>
    /// Dispatches the event OnLastRewardVideoShown. Call from the network-provider object adapter.
    /// </summary>
    /// <param name="res">If set to <c>true</c> the ad watch was 100% completed and reward can be given to the player.</param>
    public void DispatchOnLastRewardVideoShown(bool res)
    {
        // The busy flag is cleared before the callback runs, so the callback may start the next ad
        // operation at once.
        showingLastVideoReward = false;
        if (onLastRewardVideoShown != null)
        {
            Action<bool> tempOnLastRewardVideoShown = onLastRewardVideoShown;
            onLastRewardVideoShown = null;
            tempOnLastRewardVideoShown(res);
        }
    }

    /// <summary>
    /// Dispatches the event OnRewardVideoReceived. Call from the network-provider object adapter.
    /// </summary>
    /// <param name="res">If set to <c>true</c> the reward video was received.</param>
    public void DispatchOnRewardVideoReceived(bool res)
    {
        // Cleared before invoking, so the callback sees the manager Available and can call
        // ShowLastRewardVideo directly.
        receivingVideoReward = false;
        if (onRewardVideoReceived != null)
        {
            Action<bool> tempOnRewardVideoReceived = onRewardVideoReceived;
            onRewardVideoReceived = null;
            tempOnRewardVideoReceived(res);
        }
    }

    /// <summary>
    /// Dispatches the event OnOfferWallClosed. Call from the network-provider object adapter.
    /// </summary>
    /// <param name="res">Result passed on to the closing callback.</param>
    public void DispatchOnOfferWallClosed(bool res)
    {
        if (onOfferWallClosed != null)
        {
            Action<bool> tempOnOfferWallClosed = onOfferWallClosed;
            onOfferWallClosed = null;
            tempOnOfferWallClosed(res);
        }
    }

    /// <summary>
    /// Dispatches the event OnLastOfferWallShown. Call from the network-provider object adapter.
    /// </summary>
    /// <param name="res">Result passed on to the shown callback.</param>
    public void DispatchOnLastOfferWallShown(bool res)
    {
        showingLastOfferWall = false;
        if (onLastOfferWallShown != null)
        {
            Action<bool> tempOnLastOfferWallShown = onLastOfferWallShown;
            onLastOfferWallShown = null;
            tempOnLastOfferWallShown(res);
        }
    }

    /// <summary>
    /// Dispatches the event OnOfferWallReceived. Call from the network-provider object adapter.
    /// </summary>
    /// <param name="res">If set to <c>true</c> the offer wall was received.</param>
    public void DispatchOnOfferWallReceived(bool res)
    {
        receivingOfferWall = false;
        if (onOfferWallReceived != null)
        {
            Action<bool> tempOnOfferWallReceived = onOfferWallReceived;
            onOfferWallReceived = null;
            tempOnOfferWallReceived(res);
        }
    }

    /// <summary>
    /// This path shows the "AdNetworkPopup" popup, not a provider video, and sets no busy flag, so
    /// Busy stays false while the popup is open.
    /// </summary>
    public void ShowVideoReward(Action<bool> onVideoRewardClosed)
    {
        if (!Available)
        {
            if (onVideoRewardClosed != null)
                onVideoRewardClosed(false);
            return;
        }

        // A second call before the popup closes replaces this callback, and only the later caller
        // is notified.
        this.onVideoRewardClosed = onVideoRewardClosed;

        GUI3DPopupManager.Instance.ShowPopup("AdNetworkPopup", OnAdNetworkPopupClosed);
    }

    void OnAdNetworkPopupClosed(GUI3DPopup popup, PopupResult res)
    {
        // Only an Ok result counts as a completed view; any other popup result reports false.
        if (res == PopupResult.Ok)
        {
            DispatchOnVideoRewardClosed(true);
        }
        else
        {
            DispatchOnVideoRewardClosed(false);
        }
    }

    /// <summary>
    /// Shows the offer wall popup.
    /// </summary>
    /// <param name="onOfferWallClosed">Callback when the offer wall is closed.</param>
    public void ShowOfferWall(Action<bool> onOfferWallClosed)
    {
        if (!Available)
        {
            if (onOfferWallClosed != null)
                onOfferWallClosed(false);
            return;
        }

        // As with ShowVideoReward, no busy flag is set; a later call overwrites the pending
        // callback.
        this.onOfferWallClosed = onOfferWallClosed;

        GUI3DPopupManager.Instance.ShowPopup("AdNetworkOfferWallPopup", OnAdNetworkOfferWallPopupClosed);
    }

    void OnAdNetworkOfferWallPopupClosed(GUI3DPopup popup, PopupResult res)
    {
        if (res == PopupResult.Ok)
        {
            DispatchOnOfferWallClosed(true);
        }
        else
        {
            DispatchOnOfferWallClosed(false);
        }
    }

    /// <summary>
    /// Asks the ad-network provider to pause its cache downloads.
    /// </summary>
    public void PauseCacheDownloads()
    {
        provider.PauseCacheDownloads ();
    }

    public void ResumeCacheDownloads()
    {
        provider.ResumeCacheDownloads ();
    }
    
    public void TrackInAppPurchase(IAPProduct product)
    {
        provider.TrackInAppPurchase (product);
    }

    #endregion

    #region Unity hooks

    public void Update()
    {
        // Initialization is polled every frame; Busy stays true until the provider reports ready,
        // so every request before then answers false.
        if (initializing && provider.IsInitialized())
        {
            initializing = false;
        }
        // The provider is updated every frame, including while it is still initializing.
        provider.Update();
    }

    #endregion

    #region private vars

    public bool showDebugMessages = true;

    Action<bool> onVideoRewardClosed;
    Action<bool> onOfferWallClosed;

    // If requesting reward video
    bool                    receivingVideoReward = false;
    Action<bool>            onRewardVideoReceived;

    // If showing reward video
    bool                    showingLastVideoReward = false;
    Action<bool>            onLastRewardVideoShown;

    // If requesting offer wall
    bool                    receivingOfferWall = false;
    Action<bool>            onOfferWallReceived;

    // If showing offer wall
    bool                    showingLastOfferWall = false;
    Action<bool>            onLastOfferWallShown;

    // Initializing
    bool                    initializing = false;

    AdNetworkProvider       provider = null;

    #endregion

    #region private methods

    /// <summary>
    /// initializing is set before Init, so Update clears it on the first frame even for a provider
    /// that is ready at once.
    /// </summary>
    protected override void Initialize()
    {
        initializing = true;
        // Only Android and iOS players get the Tapjoy provider; the editor and other platforms use
        // the dummy, which succeeds every time.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            provider = new AdNetworkProviderTapjoy();
        }
        else
        {
            provider = new AdNetworkProviderDummy();
        }
        // provider stays null until this runs, so the public members that call the provider need
        // Initialize to have run first.
        provider.Init(this);
    }

    #endregion
}
