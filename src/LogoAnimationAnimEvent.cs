using UnityEngine;

/// <summary>
/// On the logo panel: closes it when the start sequence ends.
/// </summary>
public class LogoAnimationAnimEvent : MonoBehaviour {

	public void CloseLogoMenu () {
		gameObject.SetActive (false);
	}
}
