/*
 * Drives the level-select screen once its menu becomes active: it unlocks any level whose previous
 * level has reached five stars, then writes each level's points-to-next-star text, star fill, big
 * stars and star count. Progress comes from the static GeneralSettings and Variables values; this
 * class reads them and, on unlock, writes Variables.isLevelUnlocked, the unlocked-level count and
 * PlayerPrefs. The UI arrays use two indexings: per level for levels, pointsToNextStarText and the
 * star images, and level minus one for the lock-related cards, since the unlock loops start at
 * level 1. Each newly unlocked level gets a delayed coroutine that animates its lock and then
 * reveals its play controls.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class GameControllerMainMenu : MonoBehaviour
{
	public RectTransform scrollTransform;

	public HorizontalScrollSnap _horizontalScrollSnap;

	public GameObject levelMenu;

	public MenuManager menuManagerScript;

	public GameControllerMenu gameControllerMenu;

	/// <summary>
	/// Indexed by level number from 0, like the star arrays below; only the first
	/// numberOfUnlockedLevels entries are written.
	/// </summary>
	public Text[] pointsToNextStarText;

	/// <summary>
	/// Indexed by level minus one: entry k holds the hint for unlocking level k+1, which depends on
	/// level k's stars.
	/// </summary>
	public Text[] unlockNextLevelText;

	/// <summary>
	/// Every entry is written, not just unlocked levels, as the level's starsWonInLevel value
	/// followed by "/5".
	/// </summary>
	public Text[] numberOfStars;

	public Image[] mainMenuStarsInLevel;

	/// <summary>
	/// Each entry's first five children are the big stars; FillStarsInMainMenu turns on as many of
	/// them as the level's star count.
	/// </summary>
	public GameObject[] mainMenuLevelOneBigStars;

	public GameObject[] levels;

	/// <summary>
	/// This array and the next three share the level-minus-one indexing of unlockNextLevelText.
	/// </summary>
	public GameObject[] starsInfoCards;

	public GameObject[] nextStarInfoCards;

	public GameObject[] playButtons;

	public GameObject[] locks;

	/// <summary>
	/// Full-path state hashes, computed once, are used with Animator.Play on each level's first
	/// child.
	/// </summary>
	private static readonly int unlockLevelsStateHash = Animator.StringToHash("Base Layer.UnlockLevels");

	private static readonly int unlockedLevelStateHash = Animator.StringToHash("Base Layer.UnlockedLevelAnimation");

	private void Start()
	{
		StartCoroutine(CoroutineStart(levelMenu));
	}

	/// <summary>
	/// Polls once per frame until the level menu is active in the hierarchy, then runs the setup
	/// steps. UnlockNextLevel goes first because it can raise numberOfUnlockedLevels, and that
	/// count bounds the loops in the next two calls.
	/// </summary>
	private IEnumerator CoroutineStart(GameObject levelMenu)
	{
		while (!levelMenu.activeInHierarchy)
		{
			yield return null;
		}
		Variables.mainMenuOn = true;
		Variables.settingsOn = false;
		UnlockNextLevel();
		SetPointsToNextStars();
		FillStarsInMainMenu();
		// Runs after SetPointsToNextStars, which can set a level's stars to 5, so the count shown
		// already includes that change.
		for (int i = 0; i < numberOfStars.Length; i++)
		{
			numberOfStars[i].text = GeneralSettings.starsWonInLevel[i] + "/5";
		}
	}

	/// <summary>
	/// For each unlocked level, finds the first star threshold the points haven't reached and shows
	/// the gap. Example: with 3500 points, a first threshold of 2000 and a second of 12000, the
	/// result is 12000 - 3500 = 8500, shown as "8,500" with the current culture's group separator.
	/// </summary>
	public void SetPointsToNextStars()
	{
		// Caps the count at numberOfLevels, so at most that many levels get text here; any higher
		// value is saved back as numberOfLevels.
		if (GeneralSettings.numberOfUnlockedLevels > GeneralSettings.numberOfLevels)
		{
			GeneralSettings.numberOfUnlockedLevels = GeneralSettings.numberOfLevels;
		}
		for (int i = 0; i < GeneralSettings.numberOfUnlockedLevels; i++)
		{
			// Thresholds are checked in ascending order, so the branches only pick the right star
			// if each level's five thresholds increase.
			if (GeneralSettings.points[i] < GeneralSettings.pointsForFirstStarInLevel[i])
			{
				pointsToNextStarText[i].text = LanguageManager.pointsToNextStar + (GeneralSettings.pointsForFirstStarInLevel[i] - GeneralSettings.points[i]).ToString("##,#");
			}
			else if (GeneralSettings.points[i] < GeneralSettings.pointsForSecondStarInLevel[i])
			{
				pointsToNextStarText[i].text = LanguageManager.pointsToNextStar + (GeneralSettings.pointsForSecondStarInLevel[i] - GeneralSettings.points[i]).ToString("##,#");
			}
			else if (GeneralSettings.points[i] < GeneralSettings.pointsForThirdStarInLevel[i])
			{
				pointsToNextStarText[i].text = LanguageManager.pointsToNextStar + (GeneralSettings.pointsForThirdStarInLevel[i] - GeneralSettings.points[i]).ToString("##,#");
			}
			else if (GeneralSettings.points[i] < GeneralSettings.pointsForFourthStarInLevel[i])
			{
				pointsToNextStarText[i].text = LanguageManager.pointsToNextStar + (GeneralSettings.pointsForFourthStarInLevel[i] - GeneralSettings.points[i]).ToString("##,#");
			}
			else if (GeneralSettings.points[i] < GeneralSettings.pointsForFifthStarInLevel[i])
			{
				pointsToNextStarText[i].text = LanguageManager.pointsToNextStar + (GeneralSettings.pointsForFifthStarInLevel[i] - GeneralSettings.points[i]).ToString("##,#");
			}
			else
			{
				// Reaching the fifth threshold also forces the stored star count to 5, which
				// FillStarsInMainMenu and the star count text then show.
				pointsToNextStarText[i].text = LanguageManager.youWonAllStars;
				GeneralSettings.starsWonInLevel[i] = 5;
			}
		}
	}

	/// <summary>
	/// Sets each unlocked level's star fill and turns on the first N big-star children for N stars
	/// won. It only activates children, so stars that are already on stay on, and counts outside 1
	/// to 5 change nothing.
	/// </summary>
	private void FillStarsInMainMenu()
	{
		for (int i = 0; i < GeneralSettings.numberOfUnlockedLevels; i++)
		{
			mainMenuStarsInLevel[i].fillAmount = GeneralSettings.fillAmountForStarsByLevel[i];
			switch (GeneralSettings.starsWonInLevel[i])
			{
			case 1:
				mainMenuLevelOneBigStars[i].transform.GetChild(0).gameObject.SetActive(true);
				break;
			case 2:
				mainMenuLevelOneBigStars[i].transform.GetChild(0).gameObject.SetActive(true);
				mainMenuLevelOneBigStars[i].transform.GetChild(1).gameObject.SetActive(true);
				break;
			case 3:
				mainMenuLevelOneBigStars[i].transform.GetChild(0).gameObject.SetActive(true);
				mainMenuLevelOneBigStars[i].transform.GetChild(1).gameObject.SetActive(true);
				mainMenuLevelOneBigStars[i].transform.GetChild(2).gameObject.SetActive(true);
				break;
			case 4:
				mainMenuLevelOneBigStars[i].transform.GetChild(0).gameObject.SetActive(true);
				mainMenuLevelOneBigStars[i].transform.GetChild(1).gameObject.SetActive(true);
				mainMenuLevelOneBigStars[i].transform.GetChild(2).gameObject.SetActive(true);
				mainMenuLevelOneBigStars[i].transform.GetChild(3).gameObject.SetActive(true);
				break;
			case 5:
				mainMenuLevelOneBigStars[i].transform.GetChild(0).gameObject.SetActive(true);
				mainMenuLevelOneBigStars[i].transform.GetChild(1).gameObject.SetActive(true);
				mainMenuLevelOneBigStars[i].transform.GetChild(2).gameObject.SetActive(true);
				mainMenuLevelOneBigStars[i].transform.GetChild(3).gameObject.SetActive(true);
				mainMenuLevelOneBigStars[i].transform.GetChild(4).gameObject.SetActive(true);
				break;
			}
		}
	}

	/// <summary>
	/// For each level from 1, picks a case from the previous level's stars and this level's unlock
	/// flag. While the level is locked, the hint reflects the stars still needed: 0 stars keeps the
	/// text, 1 to 3 stars replace each '5' with 5 minus the stars (1 star gives '4'), and 4 stars
	/// use the singular text. Five or more stars unlock the level; levels that are already unlocked
	/// just get their cards shown and their lock hidden.
	/// </summary>
	private void UnlockNextLevel()
	{
		for (int i = 1; i < levels.Length; i++)
		{
			if (GeneralSettings.starsWonInLevel[i - 1] == 0 && Variables.isLevelUnlocked[i] == 0)
			{
				unlockNextLevelText[i - 1].text = LanguageManager.unlockNextLevel;
			}
			else if (GeneralSettings.starsWonInLevel[i - 1] == 1 && Variables.isLevelUnlocked[i] == 0)
			{
				unlockNextLevelText[i - 1].text = LanguageManager.unlockNextLevel.Replace('5', '4');
			}
			else if (GeneralSettings.starsWonInLevel[i - 1] == 2 && Variables.isLevelUnlocked[i] == 0)
			{
				unlockNextLevelText[i - 1].text = LanguageManager.unlockNextLevel.Replace('5', '3');
			}
			else if (GeneralSettings.starsWonInLevel[i - 1] == 3 && Variables.isLevelUnlocked[i] == 0)
			{
				unlockNextLevelText[i - 1].text = LanguageManager.unlockNextLevel.Replace('5', '2');
			}
			else if (GeneralSettings.starsWonInLevel[i - 1] == 4 && Variables.isLevelUnlocked[i] == 0)
			{
				unlockNextLevelText[i - 1].text = LanguageManager.unlockNextLevelSingular;
			}
			else if (GeneralSettings.starsWonInLevel[i - 1] >= 5 && Variables.isLevelUnlocked[i] == 0)
			{
				// The flag and the count change before SetPlayerPrefs so the saved values are the
				// new ones; the raised count also shortens the locked-text loop below.
				Variables.isLevelUnlocked[i] = 1;
				GeneralSettings.numberOfUnlockedLevels++;
				SetPlayerPrefs(i);
				unlockNextLevelText[i - 1].text = LanguageManager.unlockNextLevel;
				// Scrolls to the newly unlocked level; a later unlocked level in this loop would
				// move the position again, since the last matching iteration decides it.
				_horizontalScrollSnap.ScreensContainer.localPosition = _horizontalScrollSnap.PositionsLevels[i];
				// This iteration does not show the cards; revealing them and animating the lock
				// are left to the coroutine.
				StartCoroutine(UnlockAnim(i, 0.55f));
				// The reported numbers are 1-based: world index plus one and level index plus one.
				BannerAndInterstital.Instance.SendFlurryStats(GeneralSettings.currentWorld + 1, i + 1);
			}
			else if (Variables.isLevelUnlocked[i] == 1 && GeneralSettings.currentLevel == i)
			{
				starsInfoCards[i - 1].SetActive(true);
				nextStarInfoCards[i - 1].SetActive(true);
				playButtons[i - 1].SetActive(true);
				locks[i - 1].SetActive(false);
				// Plays the unlocked state from time 0, so the level shows its unlocked look
				// without the unlock animation.
				levels[i].transform.GetChild(0).GetComponentInChildren<Animator>().Play(unlockedLevelStateHash, -1, 0f);
				_horizontalScrollSnap.ScreensContainer.localPosition = _horizontalScrollSnap.PositionsLevels[i];
				Variables.isLevelImageLoaded = true;
			}
			else if (Variables.isLevelUnlocked[i] == 1 && GeneralSettings.currentLevel != i)
			{
				starsInfoCards[i - 1].SetActive(true);
				nextStarInfoCards[i - 1].SetActive(true);
				playButtons[i - 1].SetActive(true);
				locks[i - 1].SetActive(false);
				levels[i].transform.GetChild(0).GetComponentInChildren<Animator>().Play(unlockedLevelStateHash, -1, 0f);
				// Unlike the branch above, this scrolls to the current level rather than to level
				// i.
				_horizontalScrollSnap.ScreensContainer.localPosition = _horizontalScrollSnap.PositionsLevels[GeneralSettings.currentLevel];
				Variables.isLevelImageLoaded = true;
			}
		}
		// Levels after the unlocked count show the locked text; a count of levels.Length - 1 or
		// more skips this loop.
		for (int j = levels.Length - 1; j > GeneralSettings.numberOfUnlockedLevels; j--)
		{
			// Example: with 6 levels and 2 unlocked, j runs 5, 4, 3, so entries 4, 3 and 2 get the
			// locked text, while entry 1 keeps the hint for the next level to unlock.
			unlockNextLevelText[j - 1].text = LanguageManager.locked;
		}
		// Called last so that it acts on the texts as they were set above.
		HelperClass.AdjustThaiLanguageForAllTextComponents();
	}

	/// <summary>
	/// Rebuilds unlock hints without unlocking anything; like UnlockNextLevel it swaps the digit
	/// '5' in the localized text.
	/// </summary>
	public void SetUnlockNextLevelText()
	{
		// Covers only locked levels whose previous level has 0 to 4 stars; texts for other levels
		// keep their current value until the locked-text loop below.
		for (int i = 1; i < levels.Length; i++)
		{
			if (GeneralSettings.starsWonInLevel[i - 1] == 0 && Variables.isLevelUnlocked[i] == 0)
			{
				unlockNextLevelText[i - 1].text = LanguageManager.unlockNextLevel;
			}
			else if (GeneralSettings.starsWonInLevel[i - 1] == 1 && Variables.isLevelUnlocked[i] == 0)
			{
				unlockNextLevelText[i - 1].text = LanguageManager.unlockNextLevel.Replace('5', '4');
			}
			else if (GeneralSettings.starsWonInLevel[i - 1] == 2 && Variables.isLevelUnlocked[i] == 0)
			{
				unlockNextLevelText[i - 1].text = LanguageManager.unlockNextLevel.Replace('5', '3');
			}
			else if (GeneralSettings.starsWonInLevel[i - 1] == 3 && Variables.isLevelUnlocked[i] == 0)
			{
				unlockNextLevelText[i - 1].text = LanguageManager.unlockNextLevel.Replace('5', '2');
			}
			else if (GeneralSettings.starsWonInLevel[i - 1] == 4 && Variables.isLevelUnlocked[i] == 0)
			{
				unlockNextLevelText[i - 1].text = LanguageManager.unlockNextLevelSingular;
			}
		}
		for (int j = levels.Length - 1; j > GeneralSettings.numberOfUnlockedLevels; j--)
		{
			unlockNextLevelText[j - 1].text = LanguageManager.locked;
		}
	}

	/// <summary>
	/// Waits delay seconds, plays the unlock sound and animations, and after another 1.3 seconds
	/// reveals the level's cards and play button and hides the lock. Each unlocked level gets its
	/// own coroutine with the same delay, so several unlocks would animate together.
	/// </summary>
	private IEnumerator UnlockAnim(int i, float delay)
	{
		yield return new WaitForSeconds(delay);
		SoundManager.Instance.SoundLevelUnlock();
		locks[i - 1].GetComponentInChildren<Animation>().Play();
		levels[i].transform.GetChild(0).GetComponentInChildren<Animator>().Play(unlockLevelsStateHash, -1, 0f);
		yield return new WaitForSeconds(1.3f);
		starsInfoCards[i - 1].SetActive(true);
		nextStarInfoCards[i - 1].SetActive(true);
		playButtons[i - 1].SetActive(true);
		locks[i - 1].SetActive(false);
		// The flag is set and saved before ShowRateUsMenu, so this prompt runs at most once while
		// rateUsOneShown stays 1.
		if (GeneralSettings.remindMeLater == 1 && GeneralSettings.rateUsOneShown == 0)
		{
			GeneralSettings.rateUsOneShown = 1;
			PlayerPrefs.SetInt(GeneralSettings.rateUsOneShownString, 1);
			PlayerPrefs.Save();
			gameControllerMenu.ShowRateUsMenu();
		}
	}

	/// <summary>
	/// Unlock keys are 1-based, so level 2 is stored under unlockedLevelString + "3"; the count is
	/// stored under a single key.
	/// </summary>
	private void SetPlayerPrefs(int level)
	{
		PlayerPrefs.SetInt(Variables.unlockedLevelString + (level + 1), Variables.isLevelUnlocked[level]);
		PlayerPrefs.SetInt(GeneralSettings.numberOfUnlockedLevelInWorldOneString, GeneralSettings.numberOfUnlockedLevels);
	}

	/// <summary>
	/// The level goes into a static before the scene load, so the value outlives this scene's
	/// objects.
	/// </summary>
	public void LoadLevel(int currentLevel)
	{
		GeneralSettings.currentLevel = currentLevel;
		SoundManager.Instance.SoundClickPlay();
		SceneManager.LoadScene(Variables.loadingSceneString);
	}
}
