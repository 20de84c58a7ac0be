/*
 * Runs a tutorial dialog that types out a message one character at a time and then waits for a tap
 * or, in the SHOW_4 phase, a yes/no answer. Enabling the object shows the dark background and
 * starts AnimateText, and SkipText stops the typing and jumps to the same final state. The phase
 * is read on enable and advanced on disable, so callers must set CharacterMenuPhases before
 * enabling. In SHOW_4, both the message and the meaning of the yes/no buttons depend on whether an
 * asset bundle is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 
/// THIS IS ONLY USED IN TUTORIAL
/// 
/// </summary>
public class CharacterMenu : MonoBehaviour
{
	public MenuManager menuManager;
	public GameControllerMenu gameControllerMenu;

    public Text frameText;
    public GameObject blackBackground;
	public GameObject skipText;
    public GameObject TapToContinueText;
    public GameObject yesNoButtons;

	Enums.CharacterMenuPhases characterMenuPhases;

	public UnityEngine.UI.Button nextStepInTutorialButton;
	public ParticleSystem magicParticle;

    public Enums.CharacterMenuPhases CharacterMenuPhases { get { return characterMenuPhases; } set { characterMenuPhases = value; } }

	/// <summary>
	/// OnEnable builds this and SkipText shows it whole. OnEnable only assigns it in SHOW_4, so
	/// other phases keep its last value.
	/// </summary>
	string message = string.Empty;

    void Awake()
    {
		FontManager.Instance.ChangeFontForThai();
    }

	/// <summary>
	/// If no bundle is loaded, this waits for any running check and then starts a cross-promo
	/// bundle check. After that check finishes, it passes the bundle and the cross-promo JSON text
	/// to gameControllerMenu.
	/// </summary>
	IEnumerator CheckCrossPromoAssetBundle ()
	{
		if ( GameObject.FindGameObjectWithTag ("AssetsController").GetComponent<AssetsController> ().getAssetBundle () == null ) {
			// Polls once per frame, so an earlier check finishes before the new one starts.
			while ( !GameObject.FindGameObjectWithTag ("AssetsController").GetComponent<AssetsController> ().GetCheckingDone () ) {
				yield return null;
			}
			StartCoroutine (GameObject.FindGameObjectWithTag ("AssetsController").GetComponent<AssetsController> ().CheckAsset (true, Enums.TypeOfFilesForDownload.CROSSPROMO_AB, 0));
			while ( !GameObject.FindGameObjectWithTag ("AssetsController").GetComponent<AssetsController> ().GetCheckingDone () ) {
				yield return null;
			}
			gameControllerMenu.SetBundle (GameObject.FindGameObjectWithTag ("AssetsController").GetComponent<AssetsController> ().getAssetBundle ());
		} else {
			gameControllerMenu.SetBundle (GameObject.FindGameObjectWithTag ("AssetsController").GetComponent<AssetsController> ().getAssetBundle ());
		}
		gameControllerMenu.ManageAssetBundle (GameObject.FindGameObjectWithTag ("AssetsController").GetComponent<AssetsController> ().GetJSONFileAsString (Enums.TypeOfFilesForDownload.CROSSPROMO_JSON));
	}

    void OnEnable()
    {
        blackBackground.SetActive(true);

        TapToContinueText.SetActive(false);
		// Kept off until the text finishes or is skipped, so a tap cannot close the dialog
		// mid-typing.
		nextStepInTutorialButton.interactable = false;

		if ( magicParticle != null ) {
			magicParticle.gameObject.SetActive (true);
			magicParticle.Play (true);
		}

        switch (CharacterMenuPhases)
        {
            case Enums.CharacterMenuPhases.SHOW_4:

				// With a bundle the prompt offers more games, and without one it asks to quit,
				// which is why QuitGameButton swaps the answers in that case.
				if ( AssetsController.Instance.getAssetBundle() != null ) {
					message = LanguageManager.characterMenuMoreSimilarGames;
				} else {
					message = LanguageManager.quitGame;
				}

				if (PlayerPrefs.GetString ("choosenLanguage") == "_th") {
					message = ThaiFontAdjuster.Adjust(message);
				}
                break;
        }

        StartCoroutine(AnimateText(message));
    }

	IEnumerator AnimateText(string strComplete, Transform fo = null)
    {
		skipText.SetActive (true);
        int i = 0;
        string str = string.Empty;

        // At 0.02 seconds per character, a 100-character message takes roughly two seconds.
        float waitTime = 0.02f;

        while (i < strComplete.Length)
        {
            str += strComplete[i++];
            frameText.text = str;
            yield return new WaitForSeconds(waitTime); 
        }

		skipText.SetActive (false);
        TapToContinueText.SetActive(true);
        nextStepInTutorialButton.interactable = true;

        // In SHOW_4, the yes/no buttons replace the tap prompt, undoing the two lines above.
        if (CharacterMenuPhases == Enums.CharacterMenuPhases.SHOW_4)
        {
            nextStepInTutorialButton.interactable = false;
            TapToContinueText.SetActive(false);
            yesNoButtons.SetActive(true);
        }
    }

	public void SkipText ()
	{
		// Stops AnimateText so it cannot overwrite the full text afterwards.
		StopAllCoroutines ();
		skipText.SetActive (false);
        TapToContinueText.SetActive(true);
        nextStepInTutorialButton.interactable = true;
        // Shows the whole message at once; it must match what AnimateText would have finished
        // with, which is why both read message.
        frameText.text = message;

		if ( CharacterMenuPhases == Enums.CharacterMenuPhases.SHOW_4 ) { 
			nextStepInTutorialButton.interactable = false;
			TapToContinueText.SetActive(false);
			yesNoButtons.SetActive (true);
		}
	}

    /// <summary>
    /// Called when you press next in normal charachter menu in tutorial
    /// </summary>
    public void CloseCharacterMenu()
    {
        blackBackground.SetActive(false);
        gameObject.SetActive(false);
    }

	/// <summary>
	/// With a bundle, 0 quits and any other value continues. With no bundle, 0 becomes 1 and
	/// anything else becomes 0, so yesNo 1 quits.
	/// </summary>
	public void QuitGameButton (int yesNo)
	{
		if ( AssetsController.Instance.getAssetBundle () == null ) {
			if ( yesNo == 0 ) {
				yesNo = 1;
			} else {
				yesNo = 0;
			}
		}

		if ( yesNo == 0 ) {
            Application.Quit();
        }
        else {
            CloseCharacterMenu();

			// Without a bundle, continuing goes to the first level menu and opens the settings
			// submenu.
			if ( AssetsController.Instance.getAssetBundle() == null ) {
				menuManager.ShowMenu (gameControllerMenu.menus.levelMenu_1);
				menuManager.EnableObject (gameControllerMenu.menus.settingsSubMenu);
			}
        }

		SoundManager.Instance.SoundClickPlay ();
	}

    void OnDisable()
    {
        // The next OnEnable sees the following phase, and SHOW_3 and SHOW_4 are left unchanged.
        switch (CharacterMenuPhases)
        {
            case Enums.CharacterMenuPhases.SHOW_1:
                CharacterMenuPhases = Enums.CharacterMenuPhases.SHOW_2;
                break;
            case Enums.CharacterMenuPhases.SHOW_2:
                CharacterMenuPhases = Enums.CharacterMenuPhases.SHOW_3;
                break;
        }
        if ( magicParticle != null ) {
			magicParticle.gameObject.SetActive (false);
		}
    }
}
