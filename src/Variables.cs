using UnityEngine;

/// <summary>
/// Flags and names shared by the menu, loading and level scripts for the whole app run.
/// </summary>
public static class Variables {

	public static bool firstRun = true;

	public static bool mainMenuOn, settingsOn, settingsWorlds, settingsLevels, successLogInMenuFromSettings;

	public static bool isInternetOn, isCrossPromoVisible, isCrossPromoCached, isLoadingFromGame, isLevelImageLoaded, testLocalLevelStatic;

	public static readonly string unlockedLevelString = "unlockedLevel", loadingSceneString = "Loading", menuSceneString = "Menu";

	/// <summary>
	/// 1 for an unlocked level. Level 1 is always unlocked; the others are read back from the keys
	/// that GameControllerMainMenu.SetPlayerPrefs writes, which count levels from 1.
	/// </summary>
	public static int[] isLevelUnlocked = ReadUnlockedLevels ();

	static int[] ReadUnlockedLevels () {
		int[] unlocked = new int[GeneralSettings.numberOfLevels];
		unlocked [0] = 1;
		for (int i = 1; i < unlocked.Length; i++) {
			unlocked [i] = PlayerPrefs.GetInt (unlockedLevelString + (i + 1), 0);
		}
		return unlocked;
	}
}
