/*
 * Fills the level UI labels with strings from LanguageManager when the scene starts, after
 * refreshing its JSON so the strings match the current language. GeneralSettings.isTutorial
 * decides which set of labels is filled. For Thai, some labels are then passed through
 * ThaiFontAdjuster.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsMenuTexts : MonoBehaviour
{

    public Text pauseBtn;
    public Text hintBtn;
    public Text videoTitle;
    public Text videoYes;
    public Text videoNo;
    public Text pauseMenuTitle;
    public Text resumeBtn;
    public Text quitBtn;
    public Text penaltyPauseTitle;
    public Text penaltyContinue;
    public Text continueBtn;
    public Text ready;
    public Text go;
    public Text highScore;
    public Text pointsWon;
    public Text coinsReward;
    public Text pointsToNextStar;
    public Text pts;
    public Text tapToContinueText;
    public Text skipText;

    // Start is called before the first frame update
    void Start()
    {
        SetLanguageInLevels();
    }

    void SetLanguageInLevels()
    {
        // Runs before any assignment so every label below reads the strings after the refresh.
        LanguageManager.RefreshJSON();

        // When isTutorial is 0, the tap-to-continue and skip labels are filled. Any other value
        // fills the video, penalty and ready/go labels instead. Neither branch sets every field.
        if (GeneralSettings.isTutorial == 0)
        {
            pauseBtn.text = LanguageManager.pauseBtn;
            hintBtn.text = LanguageManager.hintBtn;
            pauseMenuTitle.text = LanguageManager.pauseMenuTitle;
            resumeBtn.text = LanguageManager.resumeBtn;
            quitBtn.text = LanguageManager.quitBtn;
            continueBtn.text = LanguageManager.continueBtn;
            highScore.text = LanguageManager.highScore;
            pointsWon.text = LanguageManager.pointsWon;
            coinsReward.text = LanguageManager.coinsReward;
            pointsToNextStar.text = LanguageManager.pointsToNextStar;
            pts.text = LanguageManager.pts;
            tapToContinueText.text = LanguageManager.tapToContinueText;
            skipText.text = LanguageManager.skipText;

            // The saved language code "_th" marks Thai. Only the labels listed here are reshaped,
            // and only after they have received their localized text.
            if (PlayerPrefs.GetString("choosenLanguage") == "_th")
            {
                continueBtn.text = ThaiFontAdjuster.Adjust(continueBtn.text);
                tapToContinueText.text = ThaiFontAdjuster.Adjust(tapToContinueText.text);
                skipText.text = ThaiFontAdjuster.Adjust(skipText.text);
            }
        }
        else
        {
            pauseBtn.text = LanguageManager.pauseBtn;
            hintBtn.text = LanguageManager.hintBtn;
            videoTitle.text = LanguageManager.videoTitle;
            // The video prompt reuses the quit dialog's yes and no strings.
            videoYes.text = LanguageManager.quitYes;
            videoNo.text = LanguageManager.quitNo;
            pauseMenuTitle.text = LanguageManager.pauseMenuTitle;
            resumeBtn.text = LanguageManager.resumeBtn;
            quitBtn.text = LanguageManager.quitBtn;
            // The penalty pause panel reuses the pause menu title and continue strings.
            penaltyPauseTitle.text = LanguageManager.pauseMenuTitle;
            penaltyContinue.text = LanguageManager.continueBtn;
            continueBtn.text = LanguageManager.continueBtn;
            ready.text = LanguageManager.ready;
            go.text = LanguageManager.go;
            highScore.text = LanguageManager.highScore;
            pointsWon.text = LanguageManager.pointsWon;
            coinsReward.text = LanguageManager.coinsReward;
            pointsToNextStar.text = LanguageManager.pointsToNextStar;
            pts.text = LanguageManager.pts;

            if (PlayerPrefs.GetString("choosenLanguage") == "_th")
            {
                ready.text = ThaiFontAdjuster.Adjust(ready.text);
                go.text = ThaiFontAdjuster.Adjust(go.text);
            }
        }
    }

}
