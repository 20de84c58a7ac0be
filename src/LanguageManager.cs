/*
 * Holds all on-screen text as public static strings that start with English defaults, and swaps in
 * a translated set at startup. The first LanguageManager to wake becomes the persistent Instance.
 * Its Awake picks a language suffix, either from PlayerPrefs or, on first launch, from the device
 * language, saves it, and then calls RefreshJSON. RefreshJSON loads the matching JSON resource and
 * copies its "xml" array into the fields by fixed position. Other code reads the static fields
 * directly and sees translated text once Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Facebook.MiniJSON;

public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance's Awake and kept across scene loads. Any later instance destroys
    /// itself before it can replace this reference.
    /// </summary>
    public static LanguageManager Instance;

    /// <summary>
    /// Read only inside Awake, and only when no language suffix has been saved yet.
    /// </summary>
    SystemLanguage systemLanguage;

    //Texts:

    #region Loading Screen
    public static string findTheDifference = "HIDDEN OBJECT";
    public static string gameName = "BIG CITIES";
    public static string startButton = "START";
    #endregion

    #region Main menu screen
    /// <summary>
    /// Replaced by entry 3 of the loaded list.
    /// </summary>
    public static string freeSimilarGames = "Free similar games";
    #endregion

    #region World Map screen
    /// <summary>
    /// These four take entries 4 to 7, in declaration order.
    /// </summary>
    public static string unlockNextWorld = "You need 35 stars to unlock the next world";
    public static string playBtn = "PLAY";
    public static string pointsToNextStar = "Points to next star:";
    public static string unlockNextLevel = "You need 3 stars to unlock this level";
    #endregion

    #region Language Menu
    /// <summary>
    /// Language names come from scattered positions. English to Portuguese take 8 to 14, Turkish,
    /// Polish and Serbian take 16 to 18, and the rest take 45 to 57, for example Danish 45 and
    /// Chinese 57.
    /// </summary>
    public static string lngEnglish = "ENGLISH";
    public static string lngFrench = "FRENCH";
    public static string lngGerman = "GERMAN";
    public static string lngRussian = "RUSSIAN";
    public static string lngItalian = "ITALIAN";
    public static string lngSpanish = "SPANISH";
    public static string lngPortuguese = "PORTUGUESE";
    public static string lngTurkish = "TURKISH";
    public static string lngPolish = "POLISH";
    public static string lngSerbian = "SERBIAN";
    public static string lngDanish = "DANISH";
    public static string lngGreek = "GREEK";
    public static string lngIndonesian = "INDONESIAN";
    public static string lngJapanese = "JAPANESE";
    public static string lngKorean = "KOREAN";
    public static string lngMalay = "MALAY";
    public static string lngDutch = "DUTCH";
    public static string lngNorwegian = "NORWEGIAN";
    public static string lngThai = "THAI";
    public static string lngVietnamese = "VIETNAMESE";
    public static string lngChinese = "CHINESE";
    public static string lngFinnish = "FINNISH";
    public static string lngSwedish = "SWEDISH";
    /// <summary>
    /// Taken from entry 19.
    /// </summary>
    public static string selectYourLanguage = "SELECT YOUR LANGUAGE";
    #endregion

    #region Settings Menu

    /// <summary>
    /// These four take entries 20 to 23.
    /// </summary>
    public static string settings = "SETTINGS";
    public static string languageBtn = "LANGUAGE";
    public static string notificationsONBtn = "NOTIFICATIONS ON";
    public static string notificationsOFFBtn = "NOTIFICATIONS OFF";
    #endregion

    #region Quit Menu

    /// <summary>
    /// These three take entries 24 to 26.
    /// </summary>
    public static string quitGame = "Do you want to leave this game?";
    public static string quitYes = "YES";
    public static string quitNo = "NO";
    #endregion

    #region Character Menu
    /// <summary>
    /// These four take entries 27 to 30.
    /// </summary>
    public static string locked = "Locked";
    public static string youWonAllStars = "You won all stars";
    public static string videoTitle = "Watch the video to get more coins";
    public static string VideoNotAvailable = "Video Not Available";
    #endregion

    #region Cross Promo scenes
    /// <summary>
    /// RefreshJSON assigns none of the fields in this group, so they keep the text written here for
    /// every language.
    /// </summary>
    public static string christmas = "CHRISTMAS";
    public static string kidsRoom = "KIDS ROOM";
    public static string garden = "GARDEN";
    public static string ENCHANTED_CASTLE = "ENCHANTED CASTLE";
    public static string VALENTINEs_DAY = "VALENTINE'S DAY";
    public static string MYSTERY_GARDEN = "MYSTERY GARDEN";
    public static string LOVE = "LOVE";
    public static string FANTASY = "FANTASY";
    public static string GROCERY_STORE = "GROCERY STORE";
    public static string BEAUTY_SALON = "BEAUTY SALON";
    public static string FOOD = "FOOD";
    public static string HALLOWEEN = "HALLOWEEN";
    public static string PLAYGROUND = "PLAYGROUND";
    public static string FAIRY_TALE = "FAIRY TALE";
    public static string ANCIENT_CITY = "ANCIENT CITY";
    #endregion

    #region Rate Screen

    /// <summary>
    /// These four take entries 58 to 61.
    /// </summary>
    public static string rateThisApp = "Rate Hidden Object Messy Kitchen";
    public static string rateBtn = "RATE";
    public static string remindLater = "LATER";
    public static string thanksForRating = "Thank you for rating.";
    #endregion

    #region Facebook
    /// <summary>
    /// These three take entries 62 to 64.
    /// </summary>
    public static string settingsFacebookLogIn = "LOG IN";
    public static string settingsFacebookLogOut = "LOG OUT";
    public static string loginWithFacebook = "Log In With Facebook";
    #endregion

    #region Download Screen
    /// <summary>
    /// This field and the next three take entries 65 to 68.
    /// </summary>
    public static string wiFiNetworkText = "Please turn on your internet connection beacuse this app requres internet to download new levels.\n" + "Thank you!";

    public static string wifiNetworkBtn = "TURN NETWORK ON";
    public static string loading = "Loading";
    public static string downloading = "Downloading";

    /// <summary>
    /// regularText1 and timeAttackText1 are not among the fields RefreshJSON assigns, so they keep
    /// this English text. regularText2 takes entry 69.
    /// </summary>
    public static string regularText1 = "Find all hidden objects!";
    public static string regularText2 = "1 hint = 50 coins";
    public static string timeAttackText1 = "Find as much as you can hidden objects in 30s!";

    /// <summary>
    /// These two take entries 70 and 71, and the two error texts below take 72 and 73.
    /// </summary>
    public static string turnOnNetText1 = "Internet is needed to download new levels.";
    public static string turnOnNetText2 = "Please turn on WiFi or mobile data transfer.";

    public static string errorText1 = "There was error while downloading new levels.";
    public static string errorText2 = "Please try again later.";
    #endregion

    #region Extra Coins Menu
    /// <summary>
    /// These three take entries 74 to 76.
    /// </summary>
    public static string share = "Share";
    public static string like = "Like";
    public static string successLogInText = "You have successfully logged in to Facebook. For extra 100 coins share and like this game.\n" + "Thank you!";
    #endregion

    #region Ads Menu
    /// <summary>
    /// These two take entries 77 and 78.
    /// </summary>
    public static string skipText = "Skip";
    public static string tapToContinueText = "Tap to continue";
    #endregion

    #region Pause Menu Screen
    /// <summary>
    /// These ten take entries 31 to 40, in declaration order.
    /// </summary>
    public static string pauseBtn = "PAUSE";
    public static string hintBtn = "HINT";
    public static string notEnoughCoins = "You don't have enough coins.";
    public static string watchVideoBtn = "Watch Video";
    public static string pauseMenuTitle = "PAUSE";
    public static string resumeBtn = "RESUME";
    public static string quitBtn = "QUIT";
    public static string continueBtn = "CONTINUE";
    public static string ready = "READY";
    public static string go = "GO";
    #endregion

    #region Game Complete Screen
    /// <summary>
    /// These four take entries 41 to 44.
    /// </summary>
    public static string highScore = "HIGH SCORE";
    public static string pointsWon = "Points Won:";
    public static string coinsReward = "Coins Reward:";
    public static string pts = "10.000 PTS";
    #endregion

    #region Tutorial Screen
    /// <summary>
    /// These four take entries 79 to 82.
    /// </summary>
    public static string tutorialSentenceFTD = "Hello! I'm Janice and now I will show you how to play this game. Firstly, you should find the difference between two pictures and click on one of them.";
    public static string tutorialSentenceHintFTD = "Bravo! If you ever have troubles finding the difference you should easily find it by using the hint. Be aware it doesn't reward you points!";
    public static string tutorialSentenceDefaultFTD = "Well done! You did everything perfectly. Now it's your turn to find the rest of the differences. I wish you lots of luck!";
    public static string regularText1FTD = "Find all the differences!";
    #endregion

    #region Character Screen
    /// <summary>
    /// Taken from entry 83.
    /// </summary>
    public static string unlockNextLevelSingular = "You need 1 star to unlock this level";
    #endregion

    #region Character Menu Screen
    /// <summary>
    /// These eight take entries 84 to 91. The last two are read in reverse of their declaration
    /// order.
    /// </summary>
    public static string characterMenuMoreSimilarGames = "Are you ready for our new games?";
    public static string MORESIMILARGAMES = "MORE SIMILAR GAMES";
    public static string playNow = "PLAY NOW";
    public static string CrossPromoGameOne = "ENCHANTED CASTLE";
    public static string CrossPromoFTDKitchens = "KITCHENS";
    public static string CrossPromoGameTwo = "FAIRY TALE";
    public static string CrossPromoGameThree = "HOUSE CLEANING";
    public static string CrossPromoGameFour = "HAUNTED HOSPITAL";

    #endregion


    /// <summary>
    /// File-name suffix such as "_en" or "_de". Awake fills it and saves it under a PlayerPrefs key
    /// of the same name before RefreshJSON reads it.
    /// </summary>
    public static string choosenLanguage = string.Empty;

    /// <summary>
    /// Builds the asset path from the suffix, parses the file with MiniJSON and overwrites the
    /// static fields. For example, suffix "_de" gives "JSON/Languages/Language_de". Because it is
    /// public and static, it can be called again after choosenLanguage changes, and each call
    /// reassigns the same set of fields.
    /// </summary>
    public static void RefreshJSON()
    {
        // Resources.Load returns null when no TextAsset is at that path, and reading .text then
        // throws. Every suffix Awake can produce therefore needs a matching file.
        var languageFile = Resources.Load<TextAsset>("JSON/Languages/Language" + choosenLanguage);
        // MiniJSON returns a Dictionary<string, object> for a top-level JSON object; any other
        // top-level value makes this cast fail.
        var jsonSourceAllData = (Dictionary<string, object>)Json.Deserialize(languageFile.text);
        object stringsXML;

        List<object> Xml = new List<object>();

        // If the "xml" key is absent, the list stays empty and the first indexing below throws
        // ArgumentOutOfRangeException before any field is assigned.
        if (jsonSourceAllData.TryGetValue("xml", out stringsXML))
        {
            Xml = (List<object>)stringsXML;
        }

        // Mapping is purely by position. The list must hold at least 92 entries (indices 0 to 91),
        // and adding or removing one entry shifts every later field. ToString returns a string
        // entry unchanged; a null entry throws.
        findTheDifference = Xml[0].ToString();
        gameName = Xml[1].ToString();
        startButton = Xml[2].ToString();
        freeSimilarGames = Xml[3].ToString();
        unlockNextWorld = Xml[4].ToString();
        playBtn = Xml[5].ToString();
        pointsToNextStar = Xml[6].ToString();
        unlockNextLevel = Xml[7].ToString();
        lngEnglish = Xml[8].ToString();
        lngFrench = Xml[9].ToString();
        lngGerman = Xml[10].ToString();
        lngRussian = Xml[11].ToString();
        lngItalian = Xml[12].ToString();
        lngSpanish = Xml[13].ToString();
        lngPortuguese = Xml[14].ToString();
        lngTurkish = Xml[16].ToString();
        lngPolish = Xml[17].ToString();
        lngSerbian = Xml[18].ToString();
        selectYourLanguage = Xml[19].ToString();
        settings = Xml[20].ToString();
        languageBtn = Xml[21].ToString();
        notificationsONBtn = Xml[22].ToString();
        notificationsOFFBtn = Xml[23].ToString();
        quitGame = Xml[24].ToString();
        quitYes = Xml[25].ToString();
        quitNo = Xml[26].ToString();
        locked = Xml[27].ToString();
        youWonAllStars = Xml[28].ToString();
        videoTitle = Xml[29].ToString();
        VideoNotAvailable = Xml[30].ToString();
        pauseBtn = Xml[31].ToString();
        hintBtn = Xml[32].ToString();
        notEnoughCoins = Xml[33].ToString();
        watchVideoBtn = Xml[34].ToString();
        pauseMenuTitle = Xml[35].ToString();
        resumeBtn = Xml[36].ToString();
        quitBtn = Xml[37].ToString();
        continueBtn = Xml[38].ToString();
        ready = Xml[39].ToString();
        go = Xml[40].ToString();
        highScore = Xml[41].ToString();
        pointsWon = Xml[42].ToString();
        coinsReward = Xml[43].ToString();
        pts = Xml[44].ToString();
        lngDanish = Xml[45].ToString();
        lngDutch = Xml[46].ToString();
        lngFinnish = Xml[47].ToString();
        lngGreek = Xml[48].ToString();
        lngNorwegian = Xml[49].ToString();
        lngSwedish = Xml[50].ToString();
        lngIndonesian = Xml[51].ToString();
        lngJapanese = Xml[52].ToString();
        lngKorean = Xml[53].ToString();
        lngMalay = Xml[54].ToString();
        lngThai = Xml[55].ToString();
        lngVietnamese = Xml[56].ToString();
        lngChinese = Xml[57].ToString();
        rateThisApp = Xml[58].ToString();
        rateBtn = Xml[59].ToString();
        remindLater = Xml[60].ToString();
        thanksForRating = Xml[61].ToString();
        settingsFacebookLogIn = Xml[62].ToString();
        settingsFacebookLogOut = Xml[63].ToString();
        loginWithFacebook = Xml[64].ToString();
        wiFiNetworkText = Xml[65].ToString();
        wifiNetworkBtn = Xml[66].ToString();
        loading = Xml[67].ToString();
        downloading = Xml[68].ToString();
        regularText2 = Xml[69].ToString();
        turnOnNetText1 = Xml[70].ToString();
        turnOnNetText2 = Xml[71].ToString();
        errorText1 = Xml[72].ToString();
        errorText2 = Xml[73].ToString();
        share = Xml[74].ToString();
        like = Xml[75].ToString();
        successLogInText = Xml[76].ToString();
        skipText = Xml[77].ToString();
        tapToContinueText = Xml[78].ToString();
        tutorialSentenceFTD = Xml[79].ToString();
        tutorialSentenceHintFTD = Xml[80].ToString();
        tutorialSentenceDefaultFTD = Xml[81].ToString();
        regularText1FTD = Xml[82].ToString();
        unlockNextLevelSingular = Xml[83].ToString();
        characterMenuMoreSimilarGames = Xml[84].ToString();
        MORESIMILARGAMES = Xml[85].ToString();
        playNow = Xml[86].ToString();
        CrossPromoGameOne = Xml[87].ToString();
        CrossPromoFTDKitchens = Xml[88].ToString();
        CrossPromoGameTwo = Xml[89].ToString();
        // Positions 90 and 91 feed CrossPromoGameFour and then CrossPromoGameThree, so translators
        // must order those two titles this way in the file.
        CrossPromoGameFour = Xml[90].ToString();
        CrossPromoGameThree = Xml[91].ToString();

    }

    /// <summary>
    /// Keeps a single manager alive, settles choosenLanguage, and then loads the strings. Any code
    /// reading the static fields before this runs sees the English defaults.
    /// </summary>
    private void Awake()
    {
        // Unity's bool conversion treats a destroyed Instance as false, so only a live earlier
        // manager causes this copy to be removed.
        if (Instance)
        {
            // Returning right after the immediate destroy stops the duplicate from re-reading
            // preferences or reloading the strings.
            DestroyImmediate(this.gameObject);
            return;
        }

        // Keeps the manager, and the object Instance points to, alive through scene changes.
        DontDestroyOnLoad(this.gameObject);
        Instance = this;

        // A saved suffix always wins, so the device language only matters on first launch or after
        // the key is deleted.
        if (PlayerPrefs.HasKey("choosenLanguage"))
        {
            choosenLanguage = PlayerPrefs.GetString("choosenLanguage");
        }
        else
        {
            systemLanguage = Application.systemLanguage;

            switch (systemLanguage)
            {
                case SystemLanguage.English:

                    choosenLanguage = "_en";

                    break;

                case SystemLanguage.German:

                    choosenLanguage = "_de";

                    break;

                case SystemLanguage.French:

                    choosenLanguage = "_fr";

                    break;

                case SystemLanguage.Italian:

                    choosenLanguage = "_it";

                    break;

                case SystemLanguage.Spanish:

                    choosenLanguage = "_es";

                    break;

                case SystemLanguage.Portuguese:

                    choosenLanguage = "_pt";

                    break;

                case SystemLanguage.Turkish:

                    choosenLanguage = "_tr";

                    break;

                // SerboCroatian maps to the Serbian suffix.
                case SystemLanguage.SerboCroatian:

                    choosenLanguage = "_sr";

                    break;

                case SystemLanguage.Russian:

                    choosenLanguage = "_ru";

                    break;

                case SystemLanguage.Polish:

                    choosenLanguage = "_pl";

                    break;

                case SystemLanguage.Chinese:

                    choosenLanguage = "_zh";

                    break;

                case SystemLanguage.Danish:

                    choosenLanguage = "_da";

                    break;

                case SystemLanguage.Dutch:

                    choosenLanguage = "_nl";

                    break;

                case SystemLanguage.Finnish:

                    choosenLanguage = "_fi";

                    break;

                case SystemLanguage.Greek:

                    choosenLanguage = "_el";

                    break;

                case SystemLanguage.Indonesian:

                    choosenLanguage = "_id";

                    break;

                case SystemLanguage.Japanese:

                    choosenLanguage = "_ja";

                    break;

                case SystemLanguage.Korean:

                    choosenLanguage = "_ko";

                    break;

                case SystemLanguage.Norwegian:

                    choosenLanguage = "_no";

                    break;

                case SystemLanguage.Swedish:

                    choosenLanguage = "_sv";

                    break;

                case SystemLanguage.Thai:

                    choosenLanguage = "_th";

                    break;

                case SystemLanguage.Vietnamese:

                    choosenLanguage = "_vi";

                    break;

                // Unknown and every language without its own case, for example Czech, fall back to
                // the English suffix.
                case SystemLanguage.Unknown:

                    choosenLanguage = "_en";
                    break;

                default:

                    choosenLanguage = "_en";

                    break;
            }

            // Storing the detected suffix sends later launches through the saved-key branch. Save
            // writes PlayerPrefs to disk now instead of waiting for the application to quit.
            PlayerPrefs.SetString("choosenLanguage", choosenLanguage);
            PlayerPrefs.Save();
        }

        // Reached on both branches, so the fields hold the chosen language's text by the end of
        // Awake, provided its file loads and has enough entries.
        RefreshJSON();

    }

}
