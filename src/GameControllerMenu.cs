/*
 * Runs the menu scene: it picks the opening menu, optionally shows a rate prompt, applies the
 * saved language to every menu text and keeps the coin label and a wifi warning icon current from
 * Update. Native ad slots are filled from an AudienceNetwork.NativeAd kept on the
 * BannerAndInterstital singleton. If loading fails twice, the slots fall back to local cross-promo
 * images. From the second app start, a coroutine waits on AssetsController for a cross-promo asset
 * bundle and JSON and hands them to ManageAssetBundle, which fills the start panel and the exit
 * panel and stores the package ids that the OpenLink methods use. Back-key and button handlers
 * switch menus through MenuManager, and Variables.settingsLevels records that closing a menu
 * should return to the level menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;
using AudienceNetwork;
using Facebook.MiniJSON;
using UnityEngine.Events;

public class GameControllerMenu : MonoBehaviour {

    public Logo logoTexts;
    public LevelsTexts levelsTexts;
    public MenuSettingsTexts menuSettingsTexts;
    public MenusInMenuScene menus;
    public StartBtnElements startElements;
    public VideoForCoinsElements videoElements;
    public StartCrossPromo startCrossPromo;
    public ExitCrossPromo exitCrossPromo;
    public UILayoutElements uiLayoutElements;
    /// <summary>
    /// Each element's child 0 carries the NativeAdClass and is the impression target; child 6 holds
    /// the Button that is registered as clickable.
    /// </summary>
    public GameObject[] nativeElemets;
    public GameControllerMainMenu gameControllerMainMenu;
    public MenuManager menuManagerScript;
    public SettingsCoinsSubMenu settingsCoinsScript;
    public Text coins;
    public GameObject wifiIcon;
    public GameObject fbButton;

    /// <summary>
    /// Last coin count written to the label; Update rewrites the label only when
    /// GeneralSettings.coins differs from this value.
    /// </summary>
    private int previousCoins;
    /// <summary>
    /// Set while CheckInternetConnectionMenu runs, so Update starts at most one check at a time; it
    /// is cleared one second after each result.
    /// </summary>
    private bool isCheckInternetConnectionMenuRunning;

    /// <summary>
    /// Filled by ManageAssetBundle. After the shuffle and filtering, indices 0 to appImage.Length -
    /// 1 match the exit cross-promo slots, which is the index OpenLink(i) expects.
    /// </summary>
    private string[] packageName;
    /// <summary>
    /// Filled alongside packageName, but only for the exit slots.
    /// </summary>
    private string[] appID_iOS;
    /// <summary>
    /// Store id of the single game on the start cross-promo panel, opened by
    /// StartCrossPromoOpenLink.
    /// </summary>
    private string startCrossPromoPackageName;

    /// <summary>
    /// Countdown in seconds, set to 2 in Start. When it reaches zero before any cross-promo is
    /// shown, Update hides the loading animation.
    /// </summary>
    private float secondsToParse;

    /// <summary>
    /// True once a cross-promo has been played or the countdown has expired; it stops the countdown
    /// in Update.
    /// </summary>
    private bool isCrossShown;
    /// <summary>
    /// Allows exactly one retry of the native ad load before falling back to
    /// InitializeOurNativeAds; nothing in this class sets it back to true.
    /// </summary>
    bool facebookNativeFirstLoad = true;

    /// <summary>
    /// Cross-promo bundle obtained from AssetsController or SetBundle. Icon textures are loaded
    /// from it by file name without the ".png" extension.
    /// </summary>
    private AssetBundle bundle;

    /// <summary>
    /// Title dictionaries for the exit slots, keyed by bare language code. They are kept so
    /// SetLanguageInMenu can retitle the slots after a language change without reparsing the JSON.
    /// </summary>
    private Dictionary<string, object>[] gamesTitleDicts;

    /// <summary>
    /// Animator hashes are computed once and shared by all instances, so Play and SetTrigger skip
    /// string hashing on each call.
    /// </summary>
    private static readonly int crossPromoStateHash = Animator.StringToHash("Base Layer.CrosPromotion");
    private static readonly int hideLoadingTriggerStateHash = Animator.StringToHash("HideLoading");

    /// <summary>
    /// JSON keys read from each entry of the "game" array in the cross-promo file.
    /// </summary>
    private static readonly string packageNameString = "packageName";
    private static readonly string appID_iOSString = "appID_iOS";
    private static readonly string gameTitleString = "gameTitle";
    private static readonly string gameIconLinkString = "gameIconLink";

    void Awake()
    {
        // Awake runs before OnEnable, so OnEnable already sees the incremented count; a count of 1
        // makes OnEnable skip the native ads.
        ++GeneralSettings.numberOfStarts; // 1st start always must be 1
        PlayerPrefs.SetInt(GeneralSettings.numberOfStartsString, GeneralSettings.numberOfStarts);

        // Only one touch is processed at a time, so two fingers cannot press two menu buttons at
        // once.
        Input.multiTouchEnabled = false;

        // Variables.firstRun is static, so it survives scene reloads: only the first load shows
        // the logo, and every later return to this scene opens the level menu.
        if (Variables.firstRun) // if the game has been opened the first time
        {
            Variables.firstRun = false;

            if (!menus.logo.activeInHierarchy)
            {
                menus.logo.SetActive(true);
            }

            // Registers the logo as the current menu so that MenuManager's later ShowMenu calls
            // start from it.
            menuManagerScript.CurrentMenu = menus.logo.GetComponent<Menu>();
        }
        else // open near the last played level
        {
            if (menus.logo.activeInHierarchy)
            {
                menus.logo.SetActive(false);
            }

            if(!menus.levelMenu_1.activeInHierarchy)
            {
                menus.levelMenu_1.SetActive(true);
            }   

            menuManagerScript.CurrentMenu = menus.levelMenu_1.GetComponent<Menu>();

            // The settings sub-menu is enabled only on the level menu path; each overlay menu
            // opened later disables it again.
            menuManagerScript.EnableObject(menus.settingsSubMenu);

            // Rate prompts are considered only while remindMeLater is 1; the third prompt sets it
            // to 0, so neither branch runs again after that.
            if (GeneralSettings.remindMeLater == 1)
            {
                // Second prompt: after the first game of a session, on app start 2 or 3, and only
                // if neither it nor the first prompt was shown before.
                if (GeneralSettings.gamesInSession == 1 && GeneralSettings.numberOfAppStarts > 1 && GeneralSettings.numberOfAppStarts <= 3 && GeneralSettings.rateUsOneShown == 0 && GeneralSettings.rateUsTwoShown == 0)
                {
                    GeneralSettings.rateUsTwoShown = 1;

                    PlayerPrefs.SetInt(GeneralSettings.rateUsTwoShownString, 1);
                    PlayerPrefs.Save();

                    ShowRateUsMenu();
                }
                else if (Variables.isLevelUnlocked[9] == 1 && GeneralSettings.rateUsThreeShown == 0)
                {
                    GeneralSettings.rateUsThreeShown = 1;

                    PlayerPrefs.SetInt(GeneralSettings.rateUsThreeShownString, 1);

                    GeneralSettings.remindMeLater = 0;

                    PlayerPrefs.SetInt(GeneralSettings.remindMeLaterString, 0);
                    PlayerPrefs.Save();

                    ShowRateUsMenu();
                }
            }
        }

        // Writes the coin label once at load; Update keeps it in sync afterwards.
        coins.text = GeneralSettings.coins.ToString();

        // Cross-promo download starts only from the second app start. On the first start the
        // two-second countdown in Update hides the loading animation instead. The coroutine is
        // started by name, so the string must match the method name.
        if (GeneralSettings.numberOfAppStarts > 1)
        {
            StartCoroutine("CheckInternetConnection");
        }
    }

    void OnEnable()
    {
        // Native ads are loaded only from the second start onward, which matches the guard in
        // OnDestroy.
        if (GeneralSettings.numberOfStarts > 1)
        {
            LoadNativeAds();
        }
    }

    void Start()
    {
        // The Android call is wrapped so that any exception from it, such as one raised off
        // Android or by a missing method, is swallowed and Start continues.
        try
        {
            AndroidNativeFunctions.currentActivity.Call("CashChartboost");
        }
        catch (Exception)
        {
        }
                 
        // Menu variables
        secondsToParse = 2.0f;

        //Start background music

        SoundManager.Instance.BackgroundMenuMusicPlay();

        // Menu music starts first and the other background track is stopped, so only the menu
        // track plays in this scene.
        SoundManager.Instance.BackgroundMusicStop();

        // Applies the stored language. It also writes that language back to PlayerPrefs and
        // reloads the string table.
        SetLanguageInMenu(LanguageManager.choosenLanguage);

        GC.Collect();
    }

    /// <summary>
    /// Builds a new NativeAd on each call and stores it on the shared singleton, so the failure
    /// retry and OnDestroy both act on the latest instance.
    /// </summary>
    void LoadNativeAds()
    {
        BannerAndInterstital.Instance.nativeAd = new AudienceNetwork.NativeAd(GeneralSettings.nativeAdPlacementID);

        // Registers each slot's child 0 for impressions and the Button on child 6 as its clickable
        // area.
        for (var i = 0; i < this.nativeElemets.Length; i++)
        {
            Transform nativeChild = this.nativeElemets[i].transform;
            BannerAndInterstital.Instance.nativeAd.RegisterGameObjectForImpression(nativeChild.GetChild(0).gameObject, new Button[] { nativeChild.GetChild(6).GetComponent<Button>() });
        }

        // On load, starts the cover image download and copies the call-to-action and title, in
        // upper case, into every slot.
        BannerAndInterstital.Instance.nativeAd.NativeAdDidLoad = () =>
        {
            StartCoroutine(BannerAndInterstital.Instance.nativeAd.LoadCoverImage(BannerAndInterstital.Instance.nativeAd.CoverImageURL));
      
            for (int i = 0; i < this.nativeElemets.Length; ++i)
            {
              NativeAdClass nativeAdSlot = this.nativeElemets[i].transform.GetChild(0).GetComponent<NativeAdClass>();
              nativeAdSlot.callToAction.text = BannerAndInterstital.Instance.nativeAd.CallToAction.ToUpper();
              nativeAdSlot.title.text = BannerAndInterstital.Instance.nativeAd.Title.ToUpper();
            }
        };

        // First failure: disposes the ad and calls LoadNativeAds again, which builds and registers
        // a fresh ad. Second failure: switches to the local cross-promo images.
        BannerAndInterstital.Instance.nativeAd.NativeAdDidFailWithError = (string error) =>
        {
            if (facebookNativeFirstLoad)
            {
                facebookNativeFirstLoad = false;
                BannerAndInterstital.Instance.nativeAd.Dispose();
                LoadNativeAds();
            }
            else
            {
                InitializeOurNativeAds();
            }
        };

        // The handlers are attached before LoadAd, so they are in place when the result arrives.
        BannerAndInterstital.Instance.nativeAd.LoadAd();
    }

    /// <summary>
    /// For each slot, picks a random local image and the matching package id and title. Indices 0,
    /// 1 and 2 select the first three games, and any higher index selects the fourth. For example,
    /// with four images Random.Range(0, 4) returns 0 to 3, and 2 picks gameThreeNativeInfo.
    /// </summary>
    void InitializeOurNativeAds()
    {
        int randomImage;

        for (var i = 0; i < this.nativeElemets.Length; i++)
        {
            NativeAdClass nativeAdSlot = this.nativeElemets[i].transform.GetChild(0).GetComponent<NativeAdClass>();

            randomImage = UnityEngine.Random.Range(0, nativeAdSlot.crossPromoImages.Length);

            nativeAdSlot.coverImage.sprite = nativeAdSlot.crossPromoImages[randomImage];
            
            // Hides the first child of the slot's first child.
            nativeAdSlot.gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);

            // Declared inside the loop body, so each click lambda captures its own slot's package
            // id, not the last one chosen.
            string packageName = string.Empty;
            if (randomImage == 0)
            {
                packageName = GeneralSettings.gameOneNativeInfo;

                nativeAdSlot.title.text = LanguageManager.CrossPromoGameOne;
            }
            else if (randomImage == 1)
            {
                packageName = GeneralSettings.gameTwoNativeInfo;

                nativeAdSlot.title.text = LanguageManager.CrossPromoGameTwo;
            }
            else if (randomImage == 2)
            {
                packageName = GeneralSettings.gameThreeNativeInfo;

                nativeAdSlot.title.text = LanguageManager.CrossPromoGameThree;
            }
            else
            {
                packageName = GeneralSettings.gameFourNativeInfo;

                nativeAdSlot.title.text = LanguageManager.CrossPromoGameFour;
            }

            // Listeners are cleared first, so repeated fallbacks do not stack several store links
            // on one button.
            nativeAdSlot.callToActionButton.onClick.RemoveAllListeners();

            nativeAdSlot.callToActionButton.onClick.AddListener(
                                    () =>
                                    {
                                        // Builds the store link when the button is clicked. The
                                        // referrer is the part of this app's identifier after the
                                        // fixed separator, with spaces replaced by an escaped
                                        // sequence, and the campaign tag is NativeCP. The
                                        // identifier must contain the separator for index [1] to
                                        // exist.
                                        Application.OpenURL("market://details?id=" + packageName + "&referrer=utm_source%3D" +
                                        AndroidNativeFunctions.GetAppInfo().packageName.Split(new string[] { ".lanredor." }, System.StringSplitOptions.None)[1].Replace(" ", "%2520") + "%26utm_campaign%3DNativeCP");
                                    });

            nativeAdSlot.callToAction.text = LanguageManager.playNow;
      }
    }

    void OnDestroy()
    {
        // Disposes only when ads were loaded, which OnEnable does only from the second start, and
        // only when an ad object exists.
        if (GeneralSettings.numberOfStarts > 1 && BannerAndInterstital.Instance.nativeAd != null)
        {
            for (var i = 0; i < this.nativeElemets.Length; i++)
            {
                BannerAndInterstital.Instance.nativeAd.Dispose();
            }
        }
        GC.Collect();
    }

    //Function for Menu Manager
    public void ShowRateUsMenu()
    {
        // Calling this from the level menu records the level menu as the return target for later
        // back and close actions.
        if (menus.levelMenu_1.activeInHierarchy)
        {
            Variables.settingsWorlds = false;
            Variables.settingsLevels = true;
        }

        menuManagerScript.ShowMenu(menus.rateUsMenu);

        // The settings sub-menu is hidden while the rate menu covers the screen.
        menuManagerScript.DisableObject(menus.settingsSubMenu);
    }

    /// <summary>
    /// Pings a fixed host and shows the wifi icon unless a reply arrives in under 3000 ms. Update
    /// restarts this coroutine whenever isCheckInternetConnectionMenuRunning is false.
    /// </summary>
    private IEnumerator CheckInternetConnectionMenu() // check if wifi is enabled
    {
        isCheckInternetConnectionMenuRunning = true;
        Ping myPing = new Ping("8.8.8.8");

        while (!myPing.isDone) // wait until ping is completed
        {
            // Both yields only wait one frame, because Unity treats true like null here, so the
            // loop keeps polling until isDone.
            if (myPing.time < 3000) // if ping takes more than three seconds then it's not considered
            {
                yield return null; // wait till another frame
            }
            else
            {
                //something is offline and ping is not connecting, then connection is with 0 bars
                yield return true;
            }
        }

        // A time of 0 or below, or 3000 ms and above, counts as offline.
        if (myPing.time > 0 && myPing.time < 3000)
        {
            // if 8.8.8.8 up and running, the user have access to the internet
            wifiIcon.SetActive(false); // if internet is on, we do not require to show the icon
        }
        else
        {
            wifiIcon.SetActive(true); // if internet is not on, we require to prompt a warning to turn on the internet
        }

        // The one-second pause before clearing the flag spaces successive checks at least a second
        // apart.
        yield return new WaitForSeconds(1.0f); // wait ...
        isCheckInternetConnectionMenuRunning = false;
    }

    /// <summary>
    /// Stores the language statically and in PlayerPrefs and reloads LanguageManager's strings,
    /// then pushes them into every menu text. RefreshJSON must run before the texts are read, or
    /// the texts would keep the previous language.
    /// </summary>
    public void SetLanguageInMenu(string choosenLanguage)
    {
        LanguageManager.choosenLanguage = choosenLanguage; // set language
        PlayerPrefs.SetString("choosenLanguage", LanguageManager.choosenLanguage); // save it
        PlayerPrefs.Save();
        LanguageManager.RefreshJSON();

        logoTexts.hiddenObjectText.text = LanguageManager.findTheDifference;
        logoTexts.gameText.text = LanguageManager.gameName;
        logoTexts.startButton.text = LanguageManager.startButton;
        logoTexts.freeSimilarGames.text = LanguageManager.freeSimilarGames;

        for (int i = 0; i < this.levelsTexts.lockTexts.Length; i++)
        {
            levelsTexts.lockTexts[i].text = LanguageManager.unlockNextLevel;
        }

        for (int i = 0; i < this.levelsTexts.pointsToNextStars.Length; i++)
        {
            levelsTexts.pointsToNextStars[i].text = LanguageManager.pointsToNextStar;
        }

        for (int i = 0; i < this.levelsTexts.playButtons.Length; i++)
        {
            levelsTexts.playButtons[i].text = LanguageManager.playBtn;
        }

        menuSettingsTexts.lngEnglish.text = LanguageManager.lngEnglish;
        menuSettingsTexts.lngFrench.text = LanguageManager.lngFrench;
        menuSettingsTexts.lngGerman.text = LanguageManager.lngGerman;
        menuSettingsTexts.lngRussian.text = LanguageManager.lngRussian;
        menuSettingsTexts.lngItalian.text = LanguageManager.lngItalian;
        menuSettingsTexts.lngSpanish.text = LanguageManager.lngSpanish;
        menuSettingsTexts.lngPortuguese.text = LanguageManager.lngPortuguese;
        menuSettingsTexts.lngTurkish.text = LanguageManager.lngTurkish;
        menuSettingsTexts.lngPolish.text = LanguageManager.lngPolish;
        menuSettingsTexts.lngSerbian.text = LanguageManager.lngSerbian;
        menuSettingsTexts.lngDanish.text = LanguageManager.lngDanish;
        menuSettingsTexts.lngGreek.text = LanguageManager.lngGreek;
        menuSettingsTexts.lngIndonesian.text = LanguageManager.lngIndonesian;
        menuSettingsTexts.lngJapanese.text = LanguageManager.lngJapanese;
        menuSettingsTexts.lngKorean.text = LanguageManager.lngKorean;
        menuSettingsTexts.lngMalay.text = LanguageManager.lngMalay;
        menuSettingsTexts.lngDutch.text = LanguageManager.lngDutch;
        menuSettingsTexts.lngNorwegian.text = LanguageManager.lngNorwegian;
        menuSettingsTexts.lngThai.text = LanguageManager.lngThai;
        menuSettingsTexts.lngVietnamese.text = LanguageManager.lngVietnamese;
        menuSettingsTexts.lngChinese.text = LanguageManager.lngChinese;
        menuSettingsTexts.lngFinnish.text = LanguageManager.lngFinnish;
        menuSettingsTexts.lngSwedish.text = LanguageManager.lngSwedish;
        menuSettingsTexts.rateBtn.text = LanguageManager.rateBtn;
        menuSettingsTexts.rateThisApp.text = LanguageManager.rateThisApp;
        menuSettingsTexts.thanksForRating.text = LanguageManager.thanksForRating;
        menuSettingsTexts.remindLater.text = LanguageManager.remindLater;
        menuSettingsTexts.wiFiNetworkText.text = LanguageManager.wiFiNetworkText;
        menuSettingsTexts.wifiNetworkBtn.text = LanguageManager.wifiNetworkBtn;
        menuSettingsTexts.facebookShare.text = LanguageManager.share;
        menuSettingsTexts.facebookLike.text = LanguageManager.like;
        menuSettingsTexts.facebookLoggedInText.text = LanguageManager.successLogInText;
        menuSettingsTexts.moreSimilarGamesText.text = LanguageManager.MORESIMILARGAMES;
        menuSettingsTexts.selectYourLanguage.text = LanguageManager.selectYourLanguage;
        menuSettingsTexts.settings.text = LanguageManager.settings;
        menuSettingsTexts.languageBtn.text = LanguageManager.languageBtn;
        // The notification button label reflects the current on or off state rather than a fixed
        // string.
        menuSettingsTexts.notificationBtnText.text = GeneralSettings.showNotifications ? LanguageManager.notificationsONBtn : LanguageManager.notificationsOFFBtn;
        menuSettingsTexts.quitYes.text = LanguageManager.quitYes;
        menuSettingsTexts.quitNo.text = LanguageManager.quitNo;

        videoElements.videoTitle.text = LanguageManager.videoTitle;
        videoElements.videoYes.text = LanguageManager.quitYes;
        videoElements.videoNo.text = LanguageManager.quitNo;

        // Exit titles are redone only when a bundle exists and ManageAssetBundle has already
        // filled gamesTitleDicts. That array was sized to appImage.Length, which is why the loop
        // uses the same bound.
        if (AssetsController.Instance.getAssetBundle() != null)
        {
            if (gamesTitleDicts != null && gamesTitleDicts.Length != 0)
            {
                for (int i = 0; i < exitCrossPromo.appImage.Length; i++)
                {
                    SetAppNameText(gamesTitleDicts[i], i);
                }
            }
        }

        // The main menu controller rebuilds its own per-level texts in the new language.
        this.gameControllerMainMenu.SetPointsToNextStars();
        this.gameControllerMainMenu.SetUnlockNextLevelText();

        // Runs last, after all texts have been assigned.
        FontManager.Instance.ChangeFontForThai();
    }

    void Update()
    {
        // The countdown runs only until a cross-promo is shown. If it expires first, isCrossShown
        // is set and the loading animation's hide trigger fires exactly once.
        if (secondsToParse > 0 && !isCrossShown)
        {
            secondsToParse -= Time.deltaTime;
        }else if(secondsToParse <= 0 && !isCrossShown)
        {
            isCrossShown = true;
            startCrossPromo.crossPromoAnimator.GetComponent<CrossPromotionAnimEvent>().loadingAnimator.SetTrigger(hideLoadingTriggerStateHash);
        }

        if (!isCheckInternetConnectionMenuRunning) // if there is no running ...
        {
            // Starts a new connectivity check as soon as the previous one has finished its
            // one-second pause.
            StartCoroutine("CheckInternetConnectionMenu"); // run a coroutine checking internet
        }

        // Check if insufficient coins
        if (previousCoins != GeneralSettings.coins)
        {
            // Refreshes the label only when the coin count changes. previousCoins starts at 0, so
            // a count of 0 is never rewritten here, and Awake has already written it.
            coins.text = GeneralSettings.coins.ToString();
            previousCoins = GeneralSettings.coins;
        }

        // Check quit game using back or home button  
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is the back key on Android.
            QuitGame();
        }
    }

    /// <summary>
    /// Handles the back key by checking open menus in priority order. The first active one decides
    /// the action, and with none of them active nothing happens.
    /// </summary>
    private void QuitGame()
    {
        // The character menu is checked first, so a back press while it is open does nothing.
        if (menus.characterMenu.activeInHierarchy) // if the player clicks the settings icon -> prevent
        {
            return; // prevent to show the exit ads
        }
        else if (menus.levelMenu_1.activeInHierarchy || menus.crosPromoMenu.activeInHierarchy) // if the player is in the LevelSelectorMenu
        {
            // The exit cross-promo is shown only when a bundle is loaded; the character menu is
            // opened on top of it in either case.
            if (AssetsController.Instance.getAssetBundle() != null) // has the exit cp been cashed
            {
                menuManagerScript.ShowMenu(menus.crosPromoMenu); // show the exit cp
            }

            // The phase is set before the menu is shown, so the character menu opens in SHOW_4.
            menus.characterMenu.GetComponent<CharacterMenu>().CharacterMenuPhases = Enums.CharacterMenuPhases.SHOW_4;
            menuManagerScript.ShowMenuWithoutClosePreviousMenu(menus.characterMenu); // fade out exit cp

            menuManagerScript.DisableObject(menus.settingsSubMenu);
        }
        else if (menus.language.activeInHierarchy) // if the player is in the language menu
        {
            menuManagerScript.ShowMenu(menus.settings); // back to settings menu
        }
        else if (menus.settings.activeInHierarchy) // if the player is in the Settings menu
        {
            // Settings returns to the level menu only when that was its origin; otherwise the back
            // press leaves settings open.
            if (Variables.settingsLevels)
            {
                ShowMainMenu(); // back to level tab
            }
        }
        else if (menus.videoForCoinsMenu.activeInHierarchy) // if the player is in the VideoForCoins menu
        {
            // Behaves exactly like pressing No in the video-for-coins dialog.
            VideoForCoinsNo(); // come back to the level tab
        }
    }

    //Quit game button
    public void QuitGameButton(int yesNo)
    {
        //Quit
        if (yesNo == 0)
        {
            // 0 means Yes and quits; any other value only plays the click sound.
            Application.Quit();
        }

        SoundManager.Instance.SoundClickPlay();
    }

    public void LogoHolderStartBtn()
    {
        // The interstitial is requested only from the second start onward.
        if (GeneralSettings.numberOfStarts >= 2)
        {
            BannerAndInterstital.Instance.ShowChartboost(2);
        }

        // isTutorial == 0 goes straight to the loading scene. Any other value opens the level menu
        // and closes the logo and start cross-promo.
        if (GeneralSettings.isTutorial == 0)
        {
            // START GAME
            SceneManager.LoadScene(Variables.loadingSceneString);
        }
        else
        {
            //Show level selector menu
            menuManagerScript.ShowMenu(menus.levelMenu_1);

            menuManagerScript.EnableObject(menus.settingsSubMenu);

            startElements.logoEvent.CloseLogoMenu();

            startElements.crossEvent.CloseCrossMenu();

            //start coroutine
            StartCoroutine(DisableLogoHolder(menus.logo, 0.45f));
        }

        //SOUND
        SoundManager.Instance.SoundClickPlay();
    }

    IEnumerator DisableLogoHolder(GameObject logo, float delay)
    {
        yield return new WaitForSeconds(delay);

        // Uses MenuManager rather than SetActive directly, matching how the other menus are
        // toggled.
        menuManagerScript.DisableObject(logo);
    }

    // back to level tab
    public void ShowMainMenu()
    {
        // Shared by every "back to level tab" path; it re-enables the settings sub-menu that the
        // overlays disable.
        menuManagerScript.ShowMenu(menus.levelMenu_1);

        menuManagerScript.EnableObject(menus.settingsSubMenu);
    }

    //Settings button
    public void SettingsFromWorldsOrLevels()
    {
        // When opened from the level menu, records it as the target for the back key and for close
        // buttons.
        if (menus.levelMenu_1.activeInHierarchy)
        {
            Variables.settingsWorlds = false;
            Variables.settingsLevels = true;
        }

        menuManagerScript.ShowMenu(menus.settings);

        menuManagerScript.DisableObject(menus.settingsSubMenu);

        SoundManager.Instance.SoundClickPlay();
    }

    public void VideoForCoinsBtn()
    {
        // Same origin bookkeeping as the settings button, so VideoForCoinsYes and VideoForCoinsNo
        // return to the level menu.
        if (menus.levelMenu_1.activeInHierarchy)
        {
            Variables.settingsWorlds = false;
            Variables.settingsLevels = true;
        }

        menuManagerScript.ShowMenu(menus.videoForCoinsMenu);
        menuManagerScript.DisableObject(menus.settingsSubMenu);

        SoundManager.Instance.SoundClickPlay();
    }

    public void VideoForCoinsYes()
    {
        // The video is requested first, then the menu returns to the level tab if that was the
        // origin.
        BannerAndInterstital.Instance.ShowVideo();

        if (Variables.settingsLevels)
        {
            ShowMainMenu(); // back to level tab
        }

        SoundManager.Instance.SoundClickPlay();
    }

    public void VideoForCoinsNo()
    {
        if (Variables.settingsLevels)
        {
            ShowMainMenu(); // back to level tab
        }

        SoundManager.Instance.SoundClickPlay();
    }

    public void ClickOnClockInMenuSound()
    {
        // If the clock sound is already playing it is stopped and restarted, so every click starts
        // it from the beginning.
        if (SoundManager.Instance.soundClickOnClockInMenu.isPlaying)
        {
            SoundManager.Instance.soundClickOnClockInMenu.Stop();
            SoundManager.Instance.SoundClickOnClockInMenu();
        }
        else
        {
            SoundManager.Instance.SoundClickOnClockInMenu();
        }   
    }

    public void ClickOnTurnWiFiOnIcon()
    {
        if (menus.levelMenu_1.activeInHierarchy)
        {
            Variables.settingsWorlds = false;
            Variables.settingsLevels = true;
        }

        menuManagerScript.ShowMenu(menus.turnWiFiOnMenu);
        menuManagerScript.DisableObject(menus.settingsSubMenu);

        SoundManager.Instance.SoundClickPlay();
    }

    public void CloseWiFiMenu()
    {
        // Returns only to the level menu; if settingsLevels is false the wifi menu stays open.
        if (Variables.settingsLevels)
        {
            ShowMainMenu(); // back to level tab
        }
    }

    public void CloseSuccessMenu()
    {
      // successLogInMenuFromSettings chooses the menu to go back to. That menu's buttons are
      // re-enabled first, then settings is shown, or the success menu is simply hidden over the
      // logo.
      if (Variables.successLogInMenuFromSettings)
      {
        HelperClass.EnableOrDisableButtonsInteractivityInMenu(menus.settings);

        menuManagerScript.ShowMenu(menus.settings);
      }
      else
      {
        HelperClass.EnableOrDisableButtonsInteractivityInMenu(menus.logo);

        menus.successLogInMenu.SetActive(false);
      }
    }

    public void TurnWiFiOnMenuButton()
    {
        // The menu is closed before the native call, so the UI changes even if that call throws
        // and is swallowed.
        CloseWiFiMenu();

        try
        {
            AndroidNativeFunctions.currentActivity.Call("TurnOnWiFi");
        }
        catch
        {
        }
    }

    /// <summary>
    /// Runs once from Awake. It pings a fixed host, then either downloads or re-checks the
    /// cross-promo bundle and JSON, or uses the cached copy when offline, and passes the JSON text
    /// to ManageAssetBundle. Each AssetsController step is started as a coroutine and then polled
    /// through GetCheckingDone.
    /// </summary>
    private IEnumerator CheckInternetConnection()
    {
        // Stays true unless the ping reaches 3000 ms or reports -1.
        bool pingDone = true;

        string asset = string.Empty;

        Ping myPing = new Ping("8.8.8.8");

        while (!myPing.isDone) // wait until ping is completed
        {
            if (myPing.time < 3000) // if ping takes more than three seconds then it's not considered
            {
                yield return null; // wait till another frame
            }
            else
            {
                pingDone = false;
                //something is offline and ping is not connecting, then connection is with 0 bars
                yield return true;
            }

            // A time of -1 means the ping failed, so the wait ends at once.
            if (myPing.time == -1)
            {
                pingDone = false;
                break;
            }
        }

        // Taken when the ping succeeded or nothing is cached. The else branch therefore runs only
        // for an offline ping with a cached cross-promo.
        if (pingDone || !AssetsController.Instance.GetComponent<AssetsController>().CheckIfCrosspromoCashed()) // check if the file exists in persistent data path
        {
            #region CheckIfPingDonePartialDownload

            // Waits for any earlier AssetsController check to finish before starting a new one.
            while (!AssetsController.Instance.GetComponent<AssetsController>().GetCheckingDone()) // wait while downloading ...
            {
                yield return null;
            }

            StartCoroutine(AssetsController.Instance.GetComponent<AssetsController>().CheckAsset(true, Enums.TypeOfFilesForDownload.CROSSPROMO_AB));

            while (!AssetsController.Instance.GetComponent<AssetsController>().GetCheckingDone()) // wait while downloading ...
            {
                yield return null;
            }

            // The bundle is read only after the bundle check has finished.
            bundle = AssetsController.Instance.GetComponent<AssetsController>().getAssetBundle();

            StartCoroutine(AssetsController.Instance.GetComponent<AssetsController>().CheckAsset(false, Enums.TypeOfFilesForDownload.CROSSPROMO_JSON));

            while (!AssetsController.Instance.GetComponent<AssetsController>().GetCheckingDone()) // wait while downloading ...
            {
                yield return null;
            }

            // AssetsController returns the string "false" when no JSON is available.
            asset = AssetsController.Instance.GetComponent<AssetsController>().GetJSONFileAsString(Enums.TypeOfFilesForDownload.CROSSPROMO_JSON);

            if (asset == "false") // if not downloaded ...
            {
                // Resets the stored cross-promo JSON version to "0" and asks AssetsController for
                // the JSON exactly once more.
                PlayerPrefs.SetString("CurrentCrossPromoJSONVersion", "0");
                PlayerPrefs.Save();

                StartCoroutine(AssetsController.Instance.GetComponent<AssetsController>().CheckAsset(false, Enums.TypeOfFilesForDownload.CROSSPROMO_JSON));

                while (!AssetsController.Instance.GetComponent<AssetsController>().GetCheckingDone())
                {
                    yield return null;
                }

                asset = AssetsController.Instance.GetComponent<AssetsController>().GetJSONFileAsString(Enums.TypeOfFilesForDownload.CROSSPROMO_JSON);
            }

            // Only real JSON text reaches ManageAssetBundle; in this branch nothing else happens
            // when it is "false".
            if (asset != "false")
            {
                ManageAssetBundle(asset);
            }

            #endregion
        }
        else if(AssetsController.Instance.GetComponent<AssetsController>().CheckIfCrosspromoCashed()) // if the cp assets are cashed
        {
            #region CheckIfCrosspromoCashed

            while (!AssetsController.Instance.GetComponent<AssetsController>().GetCheckingDone()) // wait while downloading ...
            {
                yield return null;
            }

            StartCoroutine(AssetsController.Instance.GetComponent<AssetsController>().CheckAsset(true, Enums.TypeOfFilesForDownload.CROSSPROMO_AB));

            while (!AssetsController.Instance.GetComponent<AssetsController>().GetCheckingDone()) // wait while downloading ...
            {
                yield return null;
            }

            // Offline path: the cached bundle is checked, but the JSON is read as it is, without a
            // check first.
            bundle = AssetsController.Instance.GetComponent<AssetsController>().getAssetBundle();

            asset = AssetsController.Instance.GetComponent<AssetsController>().GetJSONFileAsString(Enums.TypeOfFilesForDownload.CROSSPROMO_JSON);

            if (asset == "false") // if not downloaded ...
            {
                PlayerPrefs.SetString("CurrentCrossPromoJSONVersion", "0");
                PlayerPrefs.Save();

                StartCoroutine(AssetsController.Instance.GetComponent<AssetsController>().CheckAsset(false, Enums.TypeOfFilesForDownload.CROSSPROMO_JSON));

                while (!AssetsController.Instance.GetComponent<AssetsController>().GetCheckingDone())
                {
                    yield return null;
                }

                asset = AssetsController.Instance.GetComponent<AssetsController>().GetJSONFileAsString(Enums.TypeOfFilesForDownload.CROSSPROMO_JSON);
            }

            if (asset != "false")
            {
                ManageAssetBundle(asset);
            }
            else
            {
                // With no usable JSON offline, the loading animation is stopped and the app is
                // marked as having no internet.
                startCrossPromo.crossPromoAnimator.GetComponent<CrossPromotionAnimEvent>().DisableLoading();

                Variables.isInternetOn = false;
            }

            #endregion
        }
    }

    /// <summary>
    /// Parses the cross-promo JSON, chooses one game for the start panel, optionally drops
    /// installed games, and fills the exit slots with icons, titles and package ids. When "game" is
    /// missing, gameOption stays an empty list. Both panel branches need a loaded bundle and
    /// non-empty JSON text.
    /// </summary>
    public void ManageAssetBundle(string asset)
    {
        Dictionary<string, object> assetJSON = Json.Deserialize(asset) as Dictionary<string, object>;
        object gameOprions;
        List<object> gameOption = new List<object>();

        if (assetJSON.TryGetValue("game", out gameOprions))
        {
            gameOption = (gameOprions as List<object>);
        }

        int gamesCount = gameOption.Count;
        int appImageLength = this.exitCrossPromo.appImage.Length;

        Dictionary<string, object>[] packageDict = new Dictionary<string, object>[gamesCount];
        this.packageName = new string[gamesCount];
        this.appID_iOS = new string[gamesCount];

        this.gamesTitleDicts = new Dictionary<string, object>[appImageLength];

        object gameOptionsTitle;

        // First pass over the games in file order; the start panel chooses from these unshuffled
        // entries.
        for (int i = 0; i < gamesCount; i++)
        {
            packageDict[i] = gameOption.ElementAt(i) as Dictionary<string, object>;
            packageName[i] = packageDict[i][packageNameString].ToString();
        }

        if (bundle && !String.IsNullOrEmpty(asset))
        {
            Dictionary<string, object> gamesTitleDict = new Dictionary<string, object>();

            // If this app's identifier equals the second entry's package, the start panel shows
            // the first entry instead, so it never advertises the running app when the app is in
            // that position. This needs at least two entries.
            if (UnityEngine.Application.identifier.Equals(packageName[1])) // unity still does not show companyName so we are using a bundle package
            {
                startCrossPromoPackageName = packageDict[0][packageNameString].ToString();

                if (packageDict[0].TryGetValue(gameTitleString, out gameOptionsTitle))
                {
                    gamesTitleDict = (gameOptionsTitle as Dictionary<string, object>);
                }

                StartCrossPromoSetAppNameText(gamesTitleDict);

                string gameOneImage = packageDict[0][gameIconLinkString].ToString();
                // The icon's asset name is the file name of the icon link without ".png"; for
                // example, a link ending in "icon_a.png" loads the texture "icon_a".
                string gameOneIcon = Path.GetFileName(gameOneImage).Replace(".png", string.Empty);

                startCrossPromo.appImage.texture = (bundle.LoadAsset(gameOneIcon, typeof(Texture2D))) as Texture2D;
            }
            else
            {
                startCrossPromoPackageName = packageDict[1][packageNameString].ToString();

                if (packageDict[1].TryGetValue(gameTitleString, out gameOptionsTitle))
                {
                    gamesTitleDict = (gameOptionsTitle as Dictionary<string, object>);
                }

                StartCrossPromoSetAppNameText(gamesTitleDict);

                string gameOneImage = packageDict[1][gameIconLinkString].ToString();
                string gameOneIcon = Path.GetFileName(gameOneImage).Replace(".png", string.Empty);

                startCrossPromo.appImage.texture = (bundle.LoadAsset(gameOneIcon, typeof(Texture2D))) as Texture2D;
            }

            // Plays the cross-promo state from its start on every layer. Setting isCrossShown also
            // stops the countdown in Update.
            startCrossPromo.crossPromoAnimator.Play(crossPromoStateHash, -1, 0.0f);
            isCrossShown = Variables.isCrossPromoVisible = true;
        }

        // The exit slots below read from gameOption, so they follow whatever order this call
        // leaves.
        Randomness.ShuffleLists(gameOption); // shufle the gametable

        // Variables.isCrossPromoCached is static, so installed games are filtered out at most once
        // per app run.
        if (!Variables.isCrossPromoCached)
        {
            Variables.isCrossPromoCached = !Variables.isCrossPromoCached;

            for (int i = 0; i < gameOption.Count; i++)
            {
                packageDict[i] = gameOption.ElementAt(i) as Dictionary<string, object>;
                packageName[i] = packageDict[i][packageNameString].ToString();

                // search for an proper item from the list
                if (AndroidNativeFunctions.isInstalledApp(packageName[i]) && gameOption.Count > 10) // delete all existent items but keep at least 10 games
                {
                    packageDict = HelperClass.RemoveAt(packageDict, i);
                    packageName = HelperClass.RemoveAt(packageName, i);
                    gameOption.RemoveAt(i);
                    i--;
                }
            }
        }

        if (bundle && !String.IsNullOrEmpty(asset))
        {
            // Fills slots 0 to appImageLength - 1 from the front of the shuffled list, so
            // gameOption must still hold at least appImageLength entries.
            for (int i = 0; i < appImageLength; i++)
            {
                packageDict[i] = gameOption.ElementAt(i) as Dictionary<string, object>;
                packageName[i] = packageDict[i][packageNameString].ToString();
                appID_iOS[i] = packageDict[i][appID_iOSString].ToString();

                if (packageDict[i].TryGetValue(gameTitleString, out gameOptionsTitle))
                {
                    gamesTitleDicts[i] = (gameOptionsTitle as Dictionary<string, object>);
                }

                SetAppNameText(gamesTitleDicts[i], i);

                string gameOneImage = packageDict[i][gameIconLinkString].ToString();
                string gameOneIcon = Path.GetFileName(gameOneImage).Replace(".png", String.Empty);

                this.exitCrossPromo.appImage[i].texture = bundle.LoadAsset(gameOneIcon, typeof(Texture2D)) as Texture2D;
            }
        }
        else
        {
            // Without a bundle or JSON, every start cross-promo object is hidden. The animator
            // still plays, and isCrossShown stops the countdown.
            for (int i = 0; i < startCrossPromo.crossPromoObjects.Length; i++)
            {
                if (startCrossPromo.crossPromoObjects[i].activeSelf)
                {
                    startCrossPromo.crossPromoObjects[i].SetActive(false);
                }
            }

            isCrossShown = true;

            startCrossPromo.crossPromoAnimator.Play(crossPromoStateHash, -1, 0.0f);
        }
    }

    /// <summary>
    /// Sets the title of exit slot i. The language code "_xx" selects key "xx" from the title
    /// dictionary, and any unlisted language falls back to "en". The key must exist, or the
    /// dictionary lookup throws.
    /// </summary>
    private void SetAppNameText(Dictionary<string, object> gamesTitleDict, int i)
    {
        switch (LanguageManager.choosenLanguage)
        {
            case "_en":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["en"].ToString();
                    break;
                }
            case "_de":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["de"].ToString();
                    break;
                }
            case "_fr":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["fr"].ToString();
                    break;
                }
            case "_it":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["it"].ToString();
                    break;
                }
            case "_es":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["es"].ToString();
                    break;
                }
            case "_pt":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["pt"].ToString();
                    break;
                }
            case "_tr":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["tr"].ToString();
                    break;
                }
            case "_sr":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["sr"].ToString();
                    break;
                }
            case "_ru":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["ru"].ToString();
                    break;
                }
            case "_pl":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["pl"].ToString();
                    break;
                }
            case "_zh":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["zh"].ToString();
                    break;
                }
            case "_da":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["da"].ToString();
                    break;
                }
            case "_nl":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["nl"].ToString();
                    break;
                }
            case "_fi":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["fi"].ToString();
                    break;
                }
            case "_el":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["el"].ToString();
                    break;
                }
            case "_id":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["id"].ToString();
                    break;
                }
            case "_ja":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["ja"].ToString();
                    break;
                }
            case "_ko":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["ko"].ToString();
                    break;
                }
            case "_no":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["no"].ToString();
                    break;
                }
            case "_sv":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["sv"].ToString();
                    break;
                }
            case "_th":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["th"].ToString();
                    break;
                }
            case "_vi":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["vi"].ToString();
                    break;
                }
            case "_ms":
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["ms"].ToString();
                    break;
                }
            default:
                {
                    exitCrossPromo.appNameText[i].text = gamesTitleDict["en"].ToString();
                    break;
                }
        }

        // Checks the saved PlayerPrefs value, which SetLanguageInMenu keeps equal to
        // LanguageManager.choosenLanguage, and passes Thai titles through ThaiFontAdjuster.
        if (PlayerPrefs.GetString("choosenLanguage") == "_th")
        {
            exitCrossPromo.appNameText[i].text = ThaiFontAdjuster.Adjust(exitCrossPromo.appNameText[i].text);
        }
    }

    /// <summary>
    /// i is an exit slot index; packageName[i] matches that slot after ManageAssetBundle. The
    /// referrer is built as for the native ads, with the campaign tag ExitCP.
    /// </summary>
    public void OpenLink(int i)
    {
        Application.OpenURL("market://details?id=" + packageName[i] + "&referrer=utm_source%3D" +
                                AndroidNativeFunctions.GetAppInfo().packageName.Split(new string[] { ".lanredor." }, System.StringSplitOptions.None)[1].Replace(" ", "%2520") + "%26utm_campaign%3DExitCP");
    }


    /// <summary>
    /// Does the same language-to-key mapping as SetAppNameText, but for the single title on the
    /// start cross-promo panel.
    /// </summary>
    private void StartCrossPromoSetAppNameText(Dictionary<string, object> gamesTitleDict)
    {
        switch (LanguageManager.choosenLanguage)
        {
            case "_en":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["en"].ToString();
                    break;
                }
            case "_de":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["de"].ToString();
                    break;
                }
            case "_fr":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["fr"].ToString();
                    break;
                }
            case "_it":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["it"].ToString();
                    break;
                }
            case "_es":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["es"].ToString();
                    break;
                }
            case "_pt":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["pt"].ToString();
                    break;
                }
            case "_tr":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["tr"].ToString();
                    break;
                }
            case "_sr":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["sr"].ToString();
                    break;
                }
            case "_ru":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["ru"].ToString();
                    break;
                }
            case "_pl":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["pl"].ToString();
                    break;
                }
            case "_zh":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["zh"].ToString();
                    break;
                }
            case "_da":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["da"].ToString();
                    break;
                }
            case "_nl":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["nl"].ToString();
                    break;
                }
            case "_fi":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["fi"].ToString();
                    break;
                }
            case "_el":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["el"].ToString();
                    break;
                }
            case "_id":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["id"].ToString();
                    break;
                }
            case "_ja":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["ja"].ToString();
                    break;
                }
            case "_ko":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["ko"].ToString();
                    break;
                }
            case "_no":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["no"].ToString();
                    break;
                }
            case "_sv":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["sv"].ToString();
                    break;
                }
            case "_th":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["th"].ToString();
                    break;
                }
            case "_vi":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["vi"].ToString();
                    break;
                }
            case "_ms":
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["ms"].ToString();
                    break;
                }
            default:
                {
                    startCrossPromo.appNameText.text = gamesTitleDict["en"].ToString();
                    break;
                }
        }

        if (PlayerPrefs.GetString("choosenLanguage") == "_th")
        {
            startCrossPromo.appNameText.text = ThaiFontAdjuster.Adjust(startCrossPromo.appNameText.text);
        }

    }

    /// <summary>
    /// Opens the game chosen for the start panel, using the same referrer scheme with the campaign
    /// tag StartCP.
    /// </summary>
    public void StartCrossPromoOpenLink()
    {
        Application.OpenURL("market://details?id=" + startCrossPromoPackageName + "&referrer=utm_source%3D" +
            AndroidNativeFunctions.GetAppInfo().packageName.Split(new string[] { ".lanredor." }, System.StringSplitOptions.None)[1].Replace(" ", "%2520") + "%26utm_campaign%3DStartCP");
    }

    public void ShowCharboost()
    {
        BannerAndInterstital.Instance.ShowChartboost(1);
    }

    /// <summary>
    /// Lets another component supply the bundle. CheckInternetConnection overwrites it when it
    /// reads the bundle from AssetsController.
    /// </summary>
    public void SetBundle(AssetBundle b)
    {
        bundle = b;
    }

    public void FacebookAdChoucesButton()
    {
        // Opens the ad-choices page in the browser.
        Application.OpenURL("https://m.facebook.com/ads/ad_choices");
    }
}
