/*
 * Serializable set of GameObject references to the menu scene's screens and submenus, all assigned
 * in the Inspector.
 */
using UnityEngine;





[System.Serializable]
public class MenusInMenuScene {

		public GameObject logo;

		public GameObject settings;

		public GameObject language;

		public GameObject levelMenu_1;

		/// <summary>
		/// This adds an Inspector-only gap before the submenu references.
		/// </summary>
		[Space(10)]

		public GameObject settingsSubMenu;

		public GameObject videoForCoinsMenu;

		public GameObject rateUsMenu;

		public GameObject turnWiFiOnMenu;

		public GameObject successLogInMenu;

		public GameObject characterMenu;

		public GameObject crosPromoMenu;

}
