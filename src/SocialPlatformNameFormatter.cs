/*
 * Awake writes the platform name into the "social" tag of the sibling GUI3DText.
 */
using UnityEngine;

[RequireComponent(typeof(GUI3DText))]
public class SocialPlatformNameFormatter : MonoBehaviour {
	public void Awake() {
		GUI3DText guiText = GetComponent<GUI3DText>();
		if (guiText) {
			guiText.SetTag("social", PlatformLoginData.Instance.GetPlatformName());
		}
	}
}
