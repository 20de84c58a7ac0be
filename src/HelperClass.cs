using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers shared by the menu scripts.
/// </summary>
public static class HelperClass {

	/// <summary>
	/// With Thai chosen, passes every text of the open scenes through ThaiFontAdjuster.
	/// </summary>
	public static void AdjustThaiLanguageForAllTextComponents () {
		if (LanguageManager.choosenLanguage != "_th") {
			return;
		}
		foreach (Text text in Object.FindObjectsOfType<Text> (true)) {
			text.text = ThaiFontAdjuster.Adjust (text.text);
		}
	}

	/// <summary>
	/// Flips the interactable state of every button under the menu.
	/// </summary>
	public static void EnableOrDisableButtonsInteractivityInMenu (GameObject menu) {
		foreach (Button button in menu.transform.GetComponentsInChildren<Button> (true)) {
			button.interactable = !button.interactable;
		}
	}

	/// <summary>
	/// A copy of the array without the entry at index.
	/// </summary>
	public static T[] RemoveAt<T> (T[] source, int index) {
		T[] result = new T[source.Length - 1];
		System.Array.Copy (source, 0, result, 0, index);
		System.Array.Copy (source, index + 1, result, index, source.Length - index - 1);
		return result;
	}
}
