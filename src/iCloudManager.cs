/*
 * Authenticates with iCloud by asking the native binding to load the iCloud Drive record name,
 * then polls the binding every frame until loading ends. A non-empty name other than "NULL" counts
 * as authenticated. The stored callback receives the result once.
 */
using UnityEngine;
using System;

using TextRes = TextConstants;

public class ICloudManager : MonoBehaviorSingleton<ICloudManager> {

	private bool authenticated;
	public bool Authenticated{get{return authenticated;}}
	
	private string iCloudDriveRecordName = string.Empty;
	public string ICloudDriveRecordName{get{return iCloudDriveRecordName;}}
	
	private iCloudIdLoadingState iCloudIdLoadingState;
	private Action<bool> authenticationCallback;

	/// <summary>
	/// An authenticated instance answers immediately. A call made while a load is running is logged
	/// and dropped, and its callback is never invoked.
	/// </summary>
	public void Authenticate(Action<bool> callback) {
		if (!this) {
			return;	
		}
		if (authenticated) {
			callback(true);
			return;	
		}
		if (iCloudIdLoadingState != iCloudIdLoadingState.None) {
			Debug.LogError ("Trying to authenticate when loading state isn't none");
			return;
		}
		
		authenticationCallback = callback;
		iCloudIdLoadingState = iCloudIdLoadingState.Loading;
		iCloudIdBinding.LoadiCloudDriveRecordName();
	}
	
	public void Update() {
		
		if (iCloudIdLoadingState == iCloudIdLoadingState.Loading) {
			// The binding returns an int that is cast to the enum, so both sides must share the
			// same numbering.
			iCloudIdLoadingState = (iCloudIdLoadingState) iCloudIdBinding.GetLoadingState();
			
			// Any state but Loading ends the load; only Finished has a record name to read.
			if (iCloudIdLoadingState != iCloudIdLoadingState.Loading) {
				if (iCloudIdLoadingState == iCloudIdLoadingState.Finished) {
					iCloudDriveRecordName = iCloudIdBinding.GetICloudDriveRecordName();
				}

                Debug.Log("iCloudDriveRecordName is: " + iCloudDriveRecordName);
                if (!string.IsNullOrEmpty(iCloudDriveRecordName) && iCloudDriveRecordName != "NULL") {
					authenticated = true;
				}

				// The callback also runs with false on failure. Resetting to None afterwards lets
				// Authenticate be called again.
				authenticationCallback(authenticated);
				authenticationCallback = null;
				iCloudIdLoadingState = iCloudIdLoadingState.None;
			}
		}
	}
}
