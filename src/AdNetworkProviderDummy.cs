/*
 * Stands in for a real ad network on platforms other than Android and iPhone, where the manager
 * creates it. It reports itself initialized and every ad available, and each request or show call
 * at once invokes the matching manager Dispatch with true.
 */
using UnityEngine;

/// <summary>
/// Dummy object only used for editor or platforms other than iPhone (iOS) or Android without any ad-network provider.
/// </summary>
public class AdNetworkProviderDummy : AdNetworkProvider
{
    protected override void OnInit ()
    {
        
    }
    
    public override void Update ()
    {
        
    }
    
    /// <summary>
    /// Returning true lets the manager's Update clear its initializing flag on the first frame.
    /// </summary>
    public override bool IsInitialized ()
    {
        return true;    
    }

    public override void UpdateUserFromPlayerData ()
    {
        
    }
    
    public override void OnEnable()
    {
        
    }

    public override void OnDisable ()
    { 
    }

    public override bool IsRewardVideoAvailable ()
    {
        return true;
    }

    public override void RequestRewardVideo ()
    {
        manager.DispatchOnRewardVideoReceived(true);
    }

    public override void ShowLastRewardVideo ()
    {
        // This dispatch runs synchronously, so the manager clears its showing flag and fires the
        // stored callback before its ShowLastRewardVideo returns.
        manager.DispatchOnLastRewardVideoShown(true);
    }

    public override bool IsOfferWallAvailable ()
    {
        return true;
    }

    public override void RequestOfferWall ()
    {
        manager.DispatchOnOfferWallReceived(true);
    }

    public override void ShowLastOfferWall ()
    {
        manager.DispatchOnLastOfferWallShown(true);
    }

    public override void PauseCacheDownloads ()
    {
        
    }

    public override void ResumeCacheDownloads ()
    {
        
    }
    
    public override void TrackInAppPurchase (IAPProduct product)
    {

    }
}
