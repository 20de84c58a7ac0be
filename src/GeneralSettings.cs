/*
 * Keeps one persistent object that loads saved progress and settings from PlayerPrefs into static
 * fields shared by the rest of the game, then switches to the menu scene. Awake fills the
 * per-level arrays, writing defaults for missing keys, and starts DownloadVersionsFile. That
 * coroutine fetches two remote version files one after the other and keeps their first two
 * characters, for comparison with the stored current versions. Pause and quit handlers save the
 * notification preference and schedule a notification. On resume, a short coroutine reloads scene
 * 0 when an expected reward video or interstitial did not report itself as shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using Facebook.Unity;

public class GeneralSettings : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake that runs; later copies destroy themselves, so this refers to the
	/// surviving object.
	/// </summary>
	public static GeneralSettings Instance;

	/// <summary>
	/// PlayerPrefs key names; the per-level ones get a 1-based level number appended, so index 2 of
	/// gameNumberInLevel is stored under gameNumberInLevel3.
	/// </summary>
	public static readonly string remindMeLaterString = "remindMeLater",
	rateUsOneShownString = "rateUsOneShown", rateUsTwoShownString = "rateUsTwoShown", rateUsThreeShownString = "rateUsThreeShown",
	numberOfStartsString = "numberOfStarts", levelString = "level", numberOfUnlockedLevelInWorldOneString = "numberOfUnlockedLevelInWorldOne", coinsString = "coins", numberOfAppStartsString = "numberOfAppStarts",
	gameNumberString = "gameNumberInLevel", starsWonInLevelString = "starsWonLevel", pointsInLevelString = "pointsInLevel", highScoreInLevelString = "highScoreInLevel", fillAmountForStarsInLevelString = "fillAmountForStarsInLevel";

	public static readonly string GameName = "FTDHalloween", testURL = "https://www.google.com/";
	private static readonly string Platform = "Android", CP = "cp.unity3d";
	public static readonly string
		versionsDownloadLinkCrossPromo="http://cdn.lanredor.example/Unity5_6/versionsCP",
		assetBundleCrossPromo="http://cdn.lanredor.example/Unity5_6/"+CP,
		crossPromoJsonURL="http://cdn.lanredor.example/cross_promotion_hidden_objects.json",
		linkAndAdsOrderJsonURL="http://cdn.lanredor.example/Unity5_6/"+GameName+"/"+Platform+"/link_and_ads_order2.json",
		versionsDownloadLink="http://cdn.lanredor.example/Unity5_6/"+GameName+"/"+Platform+"/versions",
		levelDownloadURL="http://cdn.lanredor.example/Unity5_6/"+GameName+"/"+Platform+"/Level%20",
		gameOneNativeInfo = "com.lanredor.HiddenObjectEnchantedCastle" ,
		gameTwoNativeInfo = "com.lanredor.FindTheDifferenceFairyTale" ,
		gameThreeNativeInfo = "com.lanredor.HiddenObjectHouseCleaning" ,
		gameFourNativeInfo = "com.lanredor.HiddenObjectMessyKitchen" ;

	public static readonly string nativeAdPlacementID = "YOUR_NATIVE_AD_PLACEMENT_ID";

	/// <summary>
	/// Length of every per-level array built in Awake.
	/// </summary>
	public const int numberOfLevels = 10;
	public static string choosenLanguage;
	public static int currentWorld, currentLevel, numberOfUnlockedLevels, pointsSum;
	public static int[] gameNumberInLevel, starsWonInLevel,starsInWorld, points, highScoreInLevel;
	public static float[] fillAmountForStarsByLevel;
	public static int coins;
	public static int coinsForHint = 50;
	public static int coinsAddedOnEndOfLevel = 20;
	public static int[] pointsForFirstStarInLevel, pointsForSecondStarInLevel, pointsForThirdStarInLevel, pointsForFourthStarInLevel, pointsForFifthStarInLevel;
	public static bool bannerShown, interstitialShown, rewardVideoShown, isRewardVideoClicked;
	public static float prevRandomCameraPosition = 0;
	public static int gamesInSession, numberOfStarts, numberOfAppStarts, remindMeLater, rateUsOneShown, rateUsTwoShown, rateUsThreeShown;
	public static bool logingFacebook, showNotifications;
	public static int showNotificationsInt, isTutorial;

	/// <summary>
	/// Version markers kept as single characters; the current ones come from the first character of
	/// stored strings, defaulting to '0'.
	/// </summary>
	public static char currentCrossPromoVersion='0', currentCrossPromoJSONVersion='0', currentjsonVersion = '0', currentscenesVersion = '0';
	/// <summary>
	/// '*' means no value was downloaded, either because DownloadVersionsFile has not finished or
	/// because its request failed.
	/// </summary>
	public static char crossPromoVersionFromNet='*', crossPromoJSONVersionFromNet='*', jsonVersionFromNet='*', scenesVersionFromNet = '*';
	/// <summary>
	/// Becomes true once both version requests have completed, whether they succeeded or not, so
	/// check it before reading the FromNet values.
	/// </summary>
	public static bool versionsFileDownloaded = false;

	private void Awake(){

		// A second copy arriving with a reloaded scene is destroyed at once, so the static state
		// is loaded from PlayerPrefs only once.
		if (Instance) {
			DestroyImmediate (gameObject);
		} else {
		DontDestroyOnLoad (gameObject);
		Instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 45;
		Screen.fullScreen=false;
		
		bannerShown = false;
			numberOfAppStarts = PlayerPrefs.GetInt (numberOfAppStartsString, 0);
			remindMeLater = PlayerPrefs.GetInt (remindMeLaterString, 1);
			rateUsOneShown = PlayerPrefs.GetInt (rateUsOneShownString, 0);
			rateUsTwoShown = PlayerPrefs.GetInt (rateUsTwoShownString, 0);
			rateUsThreeShown = PlayerPrefs.GetInt (rateUsThreeShownString, 0);
			numberOfStarts = PlayerPrefs.GetInt (numberOfStartsString, 0);
			currentLevel = PlayerPrefs.GetInt (levelString, 0);
			numberOfUnlockedLevels = PlayerPrefs.GetInt (numberOfUnlockedLevelInWorldOneString, 1);
			showNotificationsInt = PlayerPrefs.GetInt ("showNotificationsInt",1);
			showNotifications = (showNotificationsInt==1)?true:false;
			// Indexing [0] keeps only the first character of the stored version string.
			currentscenesVersion = PlayerPrefs.GetString("CurrentScenesVersion","0")[0];
			currentjsonVersion = PlayerPrefs.GetString("CurrentJsonVersion","0")[0];
			currentCrossPromoVersion = PlayerPrefs.GetString("CurrentCrossPromoVersion","0")[0];
			currentCrossPromoJSONVersion = PlayerPrefs.GetString("CurrentCrossPromoJSONVersion","0")[0];

			// A missing isTutorial key is taken as a first launch: the start count loaded above is
			// overwritten with 1 and isTutorial starts at 0; otherwise the count goes up by one.
			if (!PlayerPrefs.HasKey("isTutorial")) {
				numberOfAppStarts = 1;
				PlayerPrefs.SetInt(numberOfAppStartsString,numberOfAppStarts);
				isTutorial = 0;
			} else {
				numberOfAppStarts++;
				PlayerPrefs.SetInt(numberOfAppStartsString,numberOfAppStarts);
				isTutorial = PlayerPrefs.GetInt("isTutorial");
			}



			// New players start with 250 coins when no saved value exists.
			coins = PlayerPrefs.GetInt (coinsString, 250);

			gameNumberInLevel = new int[numberOfLevels];
			for (int i=0; i<numberOfLevels; i++) {
				// Missing entries get the default and are written back, so the key exists on every
				// later launch; the four loops below follow the same pattern.
				if (PlayerPrefs.HasKey(gameNumberString+(i+1))) {
					gameNumberInLevel[i]=PlayerPrefs.GetInt(gameNumberString+(i+1));
				} else {
					gameNumberInLevel[i]=1;
					PlayerPrefs.SetInt(gameNumberString+(i+1),gameNumberInLevel[i]);
				}
			}

			starsWonInLevel = new int[numberOfLevels];
			for (int i=0; i<numberOfLevels; i++) {
				if (PlayerPrefs.HasKey(starsWonInLevelString+(i+1))) {
					starsWonInLevel[i]=PlayerPrefs.GetInt(starsWonInLevelString+(i+1));
				} else {
					starsWonInLevel[i]=0;
					PlayerPrefs.SetInt(starsWonInLevelString+(i+1),starsWonInLevel[i]);
				}
			}

			points = new int[numberOfLevels];
			for (int i=0; i<numberOfLevels; i++) {
				if (PlayerPrefs.HasKey(pointsInLevelString+(i+1))) {
					points[i]=PlayerPrefs.GetInt(pointsInLevelString+(i+1));
				} else {
					points[i]=0;
					PlayerPrefs.SetInt(pointsInLevelString+(i+1),points[i]);
				}
			}

			highScoreInLevel = new int[numberOfLevels];
			for (int i=0; i<numberOfLevels; i++) {
				if (PlayerPrefs.HasKey(highScoreInLevelString+(i+1))) {
					highScoreInLevel[i]=PlayerPrefs.GetInt(highScoreInLevelString+(i+1));
				} else {
					highScoreInLevel[i]=0;
					PlayerPrefs.SetInt(highScoreInLevelString+(i+1),highScoreInLevel[i]);
				}
			}

			fillAmountForStarsByLevel = new float[numberOfLevels];
			for (int i=0; i<numberOfLevels; i++) {
				if (PlayerPrefs.HasKey(fillAmountForStarsInLevelString+(i+1))) {
					fillAmountForStarsByLevel[i]=PlayerPrefs.GetFloat(fillAmountForStarsInLevelString+(i+1));
				} else {
					fillAmountForStarsByLevel[i]=0;
					PlayerPrefs.SetFloat(fillAmountForStarsInLevelString+(i+1),fillAmountForStarsByLevel[i]);
				}
			}

			// Five threshold arrays, one per star; entry i holds the points needed for that star
			// in level index i.
			pointsForFirstStarInLevel	= new int[numberOfLevels];
			pointsForSecondStarInLevel	= new int[numberOfLevels];
			pointsForThirdStarInLevel	= new int[numberOfLevels];
			pointsForFourthStarInLevel	= new int[numberOfLevels];
			pointsForFifthStarInLevel	= new int[numberOfLevels];

			// Thresholds repeat in a cycle of five by level index, so indices 0 and 5 share a row,
			// and index 7 (7%5 = 2) uses the third row.
			for (int i=0; i<numberOfLevels;i++) {
				if (i%5==0) {
					pointsForFirstStarInLevel[i]=40000;
					pointsForSecondStarInLevel[i]=79000;
					pointsForThirdStarInLevel[i]=110000;
					pointsForFourthStarInLevel[i]=154000;
					pointsForFifthStarInLevel[i]=215000;
				} else if (i%5==1) {
					pointsForFirstStarInLevel[i]=64000;
					pointsForSecondStarInLevel[i]=102000;
					pointsForThirdStarInLevel[i]=164000;
					pointsForFourthStarInLevel[i]=262000;
					pointsForFifthStarInLevel[i]=419000;
				} else if (i%5==2) {
					pointsForFirstStarInLevel[i]=54000;
					pointsForSecondStarInLevel[i]=97000;
					pointsForThirdStarInLevel[i]=175000;
					pointsForFourthStarInLevel[i]=315000;
					pointsForFifthStarInLevel[i]=567000;
				} else if (i%5==3) {
					pointsForFirstStarInLevel[i]=40000;
					pointsForSecondStarInLevel[i]=80000;
					pointsForThirdStarInLevel[i]=160000;
					pointsForFourthStarInLevel[i]=320000;
					pointsForFifthStarInLevel[i]=640000;
				} else if (i%5==4) {
					pointsForFirstStarInLevel[i]=44000;
					pointsForSecondStarInLevel[i]=97000;
					pointsForThirdStarInLevel[i]=213000;
					pointsForFourthStarInLevel[i]=469000;
					pointsForFifthStarInLevel[i]=1030000;
				}
			}

			// Runs on this persistent object, so the download keeps going after the menu scene
			// loads.
			StartCoroutine (DownloadVersionsFile ());
		}

		// These two steps sit outside the else branch, so a duplicate that was just destroyed also
		// saves and loads the menu scene.
		PlayerPrefs.Save ();

		SceneManager.LoadScene (Variables.menuSceneString);
	}

	/// <summary>
	/// Fetches the game versions file, then the cross-promo versions file, polling isDone once per
	/// frame. The first character of each response is the scenes or cross-promo version and the
	/// second the JSON version; on error both become '*'.
	/// </summary>
	IEnumerator DownloadVersionsFile(){
		WWW www = new WWW (versionsDownloadLink);
		while (!www.isDone) {
			yield return null;
		}
		yield return www;
		char[] versionsFromNet;
		if (www.error == null) {
			versionsFromNet = www.text.ToCharArray();
			scenesVersionFromNet = versionsFromNet[0];
			jsonVersionFromNet = versionsFromNet[1];
		} else {
			scenesVersionFromNet = '*';
			jsonVersionFromNet = '*';
		}

		// Disposed before the variable is reused for the second request.
		www.Dispose ();
		www = new WWW (versionsDownloadLinkCrossPromo);
		while (!www.isDone) {
			yield return null;
		}
		yield return www;
		if (www.error == null) {
			versionsFromNet = www.text.ToCharArray();
			crossPromoVersionFromNet = versionsFromNet[0];
			crossPromoJSONVersionFromNet = versionsFromNet[1];
		} else {
			crossPromoVersionFromNet = '*';
			crossPromoJSONVersionFromNet = '*';
		}
		versionsFileDownloaded = true;
		www.Dispose ();
		www = null;
	}

    private void OnApplicationQuit() {
        // Persists the notification flag, passes numberOfStarts to BannerAndInterstital to
        // schedule a notification, then flushes PlayerPrefs to disk.
        PlayerPrefs.SetInt("showNotificationsInt", showNotificationsInt);
        BannerAndInterstital.Instance.SendNotificationToUser(numberOfStarts);
        PlayerPrefs.Save();
    }

    private void OnApplicationPause (bool pauseStatus){
        // True when the app goes to the background, false when it returns.
        if (pauseStatus) {
            PlayerPrefs.SetInt("showNotificationsInt", showNotificationsInt);
            BannerAndInterstital.Instance.SendNotificationToUser(numberOfStarts);
        } else {
			// Resume handling is skipped while Variables.firstRun is set.
			if (!Variables.firstRun) {
				// A clicked reward video takes priority; the flag is cleared first so the next
				// resume is not treated as a reward video.
				if (isRewardVideoClicked) {
					isRewardVideoClicked = false;
					StartCoroutine (WaitForRewardVideo (0.6f));
				} else if (!logingFacebook && remindMeLater==1) {
					StartCoroutine (WaitForInterstitial(0.6f));
				}
				// Cleared after each resume, so a login suppresses the check only once.
				logingFacebook = false;
			}
        }
    }

    /// <summary>
    /// Waits s seconds so the ad callback can set rewardVideoShown; if it has not, scene 0 is
    /// loaded, otherwise the flag is reset for the next video.
    /// </summary>
    IEnumerator WaitForRewardVideo (float s){
        yield return new WaitForSeconds(s);
        if (!rewardVideoShown) {
            SceneManager.LoadScene(0);
        } else {
            rewardVideoShown = false;
        }
    }

    /// <summary>
    /// Same check for interstitials, except that no reload happens while the active scene has build
    /// index 1.
    /// </summary>
    IEnumerator WaitForInterstitial(float s){
        yield return new WaitForSeconds(s);
        if (!interstitialShown) {
            if (SceneManager.GetActiveScene().buildIndex != 1) {
                SceneManager.LoadScene(0);
            }
        } else {
            interstitialShown = false;
        }
    }

}
