/*
 * Defines the abstract adapter that AdNetworkManager drives. The manager forwards its availability
 * checks, request and show calls, cache controls and purchase tracking to these abstract members,
 * and a concrete adapter reports results back through the manager's Dispatch methods. Init has to
 * run before anything else, because it stores the manager reference the subclasses call back into.
 */
using UnityEngine;
using System;

/// <summary>
/// Object adapter to any ad-network provider, like TapJoy, to encapsulate and make easier its swapping and
/// comparison of performance or convenience.
/// </summary>
public abstract class AdNetworkProvider
{
    #region abstract methods

    protected abstract void OnInit();
    public abstract void Update();
    public abstract bool IsInitialized();
    public abstract void UpdateUserFromPlayerData();
    public abstract void OnEnable();
    public abstract void OnDisable();
    public abstract bool IsRewardVideoAvailable();
    public abstract void RequestRewardVideo();
    public abstract void ShowLastRewardVideo();
    public abstract bool IsOfferWallAvailable();
    public abstract void RequestOfferWall();
    public abstract void ShowLastOfferWall();
    public abstract void PauseCacheDownloads();
    public abstract void ResumeCacheDownloads();
    public abstract void TrackInAppPurchase(IAPProduct product);

    #endregion
    
    #region public methods
    
    public void Init(AdNetworkManager manager)
    {
        this.manager = manager;
        // OnInit runs after manager is assigned, so a subclass may already dispatch to the manager
        // while initializing.
        OnInit();
    }
    
    #endregion
    
    #region private methods
    
    protected AdNetworkProvider()
    {
        
    }
    
    #endregion
    
    #region fields
    

    protected AdNetworkManager   manager;
    #endregion
}
