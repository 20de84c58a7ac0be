/*
 * Serializable RectTransform references to the level panel, three exit buttons and the
 * cross-promotion area.
 */
using UnityEngine;





[System.Serializable]
public class UILayoutElements {

		public RectTransform rectLevel_1;

		public RectTransform exitBtnSubMenu;

		public RectTransform exitBtnLngMenu;

		public RectTransform exitBtnSettingsMenu;

		public RectTransform crossPromo;

}
