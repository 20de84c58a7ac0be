/*
 * Groups the Text labels of the menu and settings screens, one per language name plus prompt,
 * button and sharing labels, so a scene script can reach them all through one serialized field.
 */
using UnityEngine;



using UnityEngine.UI;



[System.Serializable]
public class MenuSettingsTexts {

	/// <summary>
	/// One label per language name; any field left unassigned in the Inspector stays null.
	/// </summary>
	public Text lngEnglish;

	public Text lngFrench;

	public Text lngGerman;

	public Text lngRussian;

	public Text lngItalian;

	public Text lngSpanish;

	public Text lngPortuguese;

	public Text lngTurkish;

	public Text lngPolish;

	public Text lngSerbian;

	public Text lngChinese;

	public Text lngDanish;

	public Text lngDutch;

	public Text lngFinnish;

	public Text lngGreek;

	public Text lngIndonesian;

	public Text lngJapanese;

	public Text lngKorean;

	public Text lngNorwegian;

	public Text lngSwedish;

	public Text lngThai;

	public Text lngVietnamese;

	public Text lngMalay;

		public Text selectYourLanguage;

		public Text settings;

		/// <summary>
		/// Space(10) only adds a 10-pixel gap in the Inspector to group the button labels and has
		/// no runtime effect.
		/// </summary>
		[Space(10)]

		public Text languageBtn;

		public Text notificationBtnText;

		public Text quitYes;

		public Text quitNo;

		[Space(10)]

		public Text rateThisApp;

		public Text rateBtn;

		public Text remindLater;

		public Text thanksForRating;

		[Space(10)]

		public Text settingsFacebookLogInOut;

		public Text wiFiNetworkText;

		public Text wifiNetworkBtn;

		[Space(10)]

		public Text facebookShare;

		public Text facebookLike;

		public Text facebookLoggedInText;

		public Text moreSimilarGamesText;

}
