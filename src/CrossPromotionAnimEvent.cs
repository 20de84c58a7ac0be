using UnityEngine;

/// <summary>
/// On the start cross-promotion panel: closes it, and hides its loading indicator.
/// </summary>
public class CrossPromotionAnimEvent : MonoBehaviour {

	public Animator loadingAnimator;

	public void CloseCrossMenu () {
		gameObject.SetActive (false);
	}

	public void DisableLoading () {
		loadingAnimator.gameObject.SetActive (false);
	}
}
