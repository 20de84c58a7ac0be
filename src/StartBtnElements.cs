/*
 * Serializable pair of references to logo and cross-promotion animation-event components.
 */
using UnityEngine;





[System.Serializable]
public class StartBtnElements {

	public LogoAnimationAnimEvent logoEvent;

	public CrossPromotionAnimEvent crossEvent;

}
