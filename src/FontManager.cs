using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives every text the Thai font while Thai is chosen, and the default font otherwise. Kept across
/// scenes.
/// </summary>
public class FontManager : MonoBehaviour {

	public static FontManager Instance;

	public Font defaultFont, thaiFont;

	void Awake () {
		if (Instance) { DestroyImmediate (gameObject); return; }
		DontDestroyOnLoad (gameObject);
		Instance = this;
	}

	public void ChangeFontForThai () {
		Font font = LanguageManager.choosenLanguage == "_th" ? thaiFont : defaultFont;
		foreach (Text text in FindObjectsOfType<Text> (true)) {
			text.font = font;
		}
	}
}
