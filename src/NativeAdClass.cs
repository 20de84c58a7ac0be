using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The parts of one native ad slot that the menu fills, with the game's own promotion images for
/// when no ad loads.
/// </summary>
public class NativeAdClass : MonoBehaviour {

	public Text callToAction, title;

	public Image coverImage;

	public Sprite[] crossPromoImages;

	public Button callToActionButton;
}
