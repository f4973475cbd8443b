/*
 * Manages Google Play Games sign-in through Unity's Social API. Start, focus and resume schedule
 * an automatic sign-in that Update runs a few frames later. Callers' callbacks are queued while an
 * attempt is pending and are all answered together once SocialCallbackDispatcher forwards the
 * result to ReallyDispatch. A persisted socialEnabled preference gates automatic sign-in. An armed
 * log-out check on resume turns that preference off if the user is no longer signed in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class SocialChecker : MonoBehaviorSingleton<SocialChecker> {
	
	/// <summary>
	/// Callbacks waiting on the current or scheduled attempt; ReallyDispatch drains them.
	/// </summary>
	private List<Action<bool>> _callbacks = new List<Action<bool>>();
	
	bool _authenticated = false;
	public bool Authenticated { get { return _authenticated; }}
	
	private bool _authenticating = false;
	public bool Authenticating { get { return _authenticating; } }

	private SocialCallbackDispatcher dispatcher;
	
	private bool authenticateOnNextUpdate = false;
	/// <summary>
	/// Update tests the counter before decrementing it, so a value of 2 fires on the third Update:
	/// 2, then 1, then 0 passes the test.
	/// </summary>
	private int authenticateOnNextUpdateFrameCounter = 0;
	
	public bool useSocial;
	
	private bool socialEnabled;
	private bool socialEnabledLoaded = false;
	/// <summary>
	/// Read lazily from PlayerPrefs, where a missing key defaults to 1, so social starts enabled.
	/// The setter reads the getter first, so the stored value is loaded before comparing, and it
	/// writes and saves only on a change.
	/// </summary>
	public bool SocialEnabled {
		get {
			if (!socialEnabledLoaded) {
				socialEnabledLoaded = true;
				socialEnabled = (PlayerPrefsWrapper.GetInt("socialEnabled",1) != 0);
			}
			return socialEnabled;
		} set {	
			if (SocialEnabled != value) {
				socialEnabled = value;
				socialEnabledLoaded = true;
				
				PlayerPrefsWrapper.SetInt("socialEnabled",(socialEnabled)?1:0);
				PlayerPrefsWrapper.Save();	
			}
		}
	}
	
	/// <summary>
	/// Set by ActivateCheckLogOut. The next resume consumes it and schedules a sign-in check
	/// instead of an automatic sign-in.
	/// </summary>
	private bool checkLogOut = false;
	private bool checkLogOutOnNextUpdate = false;
	private int checkLogOutOnNextUpdateFrameCounter = 0;
	
	protected override void Initialize() {
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder ()
			.Build ();
	
		PlayGamesPlatform.InitializeInstance(config);
		// Play Games debug logging is on in every build type except Production.
		PlayGamesPlatform.DebugLogEnabled = MonoBehaviorSingleton<BlackLordInfo>.Instance.GetBuildTypeSelector() != BlackLordInfo.BuildTypeSelector.Production;
		PlayGamesPlatform.Activate ();
	}
	
	public void Start() {
		CheckAutoAuthenticate();	
	}

	public void OnApplicationFocus(bool focus) {
		if (focus) {
			CheckAutoAuthenticate();				
		}
	}
	
	public void OnApplicationPause(bool pause) {
		if (!pause) {
			if (checkLogOut) {
				checkLogOut = false;
				checkLogOutOnNextUpdate = true;
				checkLogOutOnNextUpdateFrameCounter = 2;
			} else {
				CheckAutoAuthenticate();
			}
		}
	}
	
	private void CheckAutoAuthenticate() {
		if (useSocial) {
			if (SocialEnabled) {
				if ((Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) && Application.internetReachability != NetworkReachability.NotReachable) {
					// Retries when either Unity's Social user or this class's own flag says not
					// signed in. The flag is cleared first so Authenticate does not answer
					// "already authenticated".
					if (!Social.localUser.authenticated || !_authenticated) {
						_authenticated = false;
						authenticateOnNextUpdate = true;
						authenticateOnNextUpdateFrameCounter = 2;
					}
				}
			}
		}		
	}

	public void Update() {
		// A pending log-out check runs first. Any scheduled sign-in waits until the check has
		// finished, or is cancelled by it.
		if (checkLogOutOnNextUpdate) {
			if (checkLogOutOnNextUpdateFrameCounter-- <= 0) {
				checkLogOutOnNextUpdate = false;
				if (!Social.localUser.authenticated) {
					SocialEnabled = false;
					_authenticated = false;
					authenticateOnNextUpdate = false;
					checkLogOut = false;
					_authenticating = false;
				}
			}
		} else {
			if (authenticateOnNextUpdate) {
				if (authenticateOnNextUpdateFrameCounter-- <= 0) {
					authenticateOnNextUpdate = false;
					// A null callback means this automatic attempt only updates state and answers
					// any queued callers.
					Authenticate(null);
				}
			}
		}
	}	

	public void Authenticate(Action<bool> callback) {
		// Unity's destroyed-object check: a destroyed singleton ignores the request.
		if (!this) {
			return;	
		}
		// The dispatcher lives on its own persistent GameObject so its delay coroutine survives
		// scene loads.
		if (dispatcher == null) {
			GameObject go = new GameObject("SocialCallbackDispatcher");
			GameObject.DontDestroyOnLoad(go);
			dispatcher = go.AddComponent<SocialCallbackDispatcher>();
		}
		// While an attempt is running or scheduled, the callback is queued and no second attempt
		// starts.
		if (_authenticating || authenticateOnNextUpdate) {
			// postpone this authentication call
			if (callback != null) {
				_callbacks.Add(callback);
			}
		} else if (Authenticated) {
			// already authenticated
			if (callback != null) {
				callback(true);
			}
		} else {
			if (callback != null) {				
				_callbacks.Add(callback);
			}
			_authenticating = true;

			// Already signed in at platform level, so the native call is skipped, but the result
			// still goes through the dispatcher's delay.
			if (Social.localUser.authenticated) {
				dispatcher.Dispatch(true);
			} else {
				Social.localUser.Authenticate (OnAuth);				
			}
		}
	}

	public bool CurrentPlatformAllowsLogout() {
		return Application.platform == RuntimePlatform.Android || Application.isEditor;
	}

	public void SignOut() 
	{
		// Turning SocialEnabled off first keeps CheckAutoAuthenticate from signing back in on the
		// next focus or resume.
		if (Authenticated)
		{
			SocialEnabled = false;
			_authenticated = false;
			PlayGamesPlatform platform = PlayGamesPlatform.Instance;
			platform.SignOut();
		}
	}
	
	private void OnAuth(bool result) {
		dispatcher.Dispatch(result);
	}

	internal void ReallyDispatch(bool result) {
		_authenticating = false;
		_authenticated = result;
		// Copying and clearing before invoking means a callback that calls Authenticate again
		// queues into a fresh list.
		var callbacks = new List<Action<bool>>(_callbacks);
		_callbacks.Clear();
		for (int i = 0; i < callbacks.Count; i++) {
			callbacks[i](result);
		}
	}

	public void ActivateCheckLogOut() {
		checkLogOut = true;
	}
}
