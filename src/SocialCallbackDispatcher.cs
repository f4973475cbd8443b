/*
 * Delays delivery of an authentication result to SocialChecker.ReallyDispatch by two seconds.
 * Calls arriving during that wait are dropped, so the first result wins.
 */
using UnityEngine;
using System.Collections;

public class SocialCallbackDispatcher : MonoBehaviour {
	
	bool dispatching = false;
	
	bool authenticated;
	
	public void Dispatch(bool authenticated) {
		if (!dispatching) {
			this.authenticated = authenticated;
			dispatching = true;
			StartCoroutine(WaitBeforeReallyDispatch());
		}
	}
	
	IEnumerator WaitBeforeReallyDispatch() {
		yield return new WaitForSeconds(2);
		
		dispatching = false;
		MonoBehaviorSingleton<SocialChecker>.Instance.ReallyDispatch(authenticated);
	}
}
