/*
 * Each case builds a fresh Game, can mark it as a returning player or seed saved preferences, then
 * calls Run with a script of player steps such as "click Class.Method arg", "press path", "wait
 * seconds", "swipe", "back", "pause" and "resume". Run returns the printed transcript, and each
 * assertion is given, through After, the step whose effects it checks, so earlier output cannot
 * satisfy it. Pref reads a saved value back as text after the run. Seeded preferences are written
 * "key type value" and use the same i and s type letters as the prefs file. A Game reused for a
 * second Run keeps its save, which is how a later launch is played.
 */
using static Game;

/// <summary>One short test a job, through the start as a player would use it.</summary>
public class JobTests
{
    /// <summary>
    /// A run with no steps is a first launch. It counts one app start and writes default entries
    /// that reach at least level 10, so a save exists before any level is played.
    /// </summary>
    [Fact]
    public void BootCreatesTheSaveAndOpensTheLogo()
    {
        var game = new Game();
        string output = game.Run();
        Assert.Contains("== start\nscene: Menu\nopen: logo", output);
        Assert.Equal("1", game.Pref("numberOfAppStarts"));
        Assert.Equal("0", game.Pref("starsWonLevel10"));
    }

    /// <summary>
    /// The steps open settings, pick French, then Thai, and back out twice. The French title is
    /// looked for only after the French click, and the Thai glyphs only after the backs, when the
    /// labels are drawn again.
    /// </summary>
    [Fact]
    public void LanguageMenuRelabelsTheMenu()
    {
        var game = new Game().Returning();
        string output = game.Run(StartButton, "click GameControllerMenu.SettingsFromWorldsOrLevels", "click GameControllerMenu.SetLanguageInMenu _fr",
            "click GameControllerMenu.SetLanguageInMenu _th", "back", "back");
        Assert.Contains("Canvas/settings/title: \"PARAMÈTRES\"", After(output, "click GameControllerMenu.SetLanguageInMenu _fr"));
        // Thai names pass through ThaiFontAdjuster: a tone mark with no vowel above takes its lowered form.
        Assert.Contains("\uF70B", After(output, "back"));
        // The plain tone mark must be gone entirely, so every occurrence was replaced, not just
        // the first.
        Assert.DoesNotContain("\u0E49", After(output, "back"));
        // The "(thai font)" suffix shows that the label switched fonts along with its text.
        Assert.Contains("Canvas/settings/title: \"การตั้งค่า\" (thai font)", output);
        Assert.Equal("_th", game.Pref("choosenLanguage"));
    }

    /// <summary>
    /// A fresh save sends Start to the tutorial, while a returning player goes straight to the
    /// level tab. The five-second wait before Start gives the menu time to play its particles and
    /// move the loupe.
    /// </summary>
    [Fact]
    public void StartButtonOpensTheTutorialFirstAndTheLevelMenuAfterwards()
    {
        string first = new Game().Run(StartButton, "wait 3");
        Assert.Contains("scene: Tutorial", first);
        Assert.Contains("Canvas/Tutorial/skipText: \"Skip\"", first);
        string later = new Game().Returning().Run("wait 5", StartButton, "wait 1");
        Assert.Contains("particles: leaves play", After(later, "wait 5"));
        // The loupe's line is printed only when the glass has moved since the last print.
        Assert.Contains("loupe: at", After(later, "wait 5"));
        Assert.Contains("open: levelMenu_1, settingsSubMenu", After(later, StartButton));
    }

    /// <summary>
    /// Five stars in level 1 meet its threshold, so after the two-second wait level 2 unlocks with
    /// a sound and the world's unlocked count becomes 2. Page 3 holds level 3 because page 2 is
    /// left out, and it still asks for all 5 stars, since level 2 has none.
    /// </summary>
    [Fact]
    public void LevelMenuUnlocksTheNextLevelAfterFiveStars()
    {
        var game = new Game().Returning().Prefs("starsWonLevel1 i 5", "remindMeLater i 0");
        string output = game.Run(StartButton, "wait 2");
        Assert.Contains("level pages: page 1 shown", After(output, StartButton));
        Assert.Contains("sound: level unlock", After(output, "wait 2"));
        Assert.Contains("page 3/lock/unlock hint: \"You need 5 stars to unlock this level\"", output);
        Assert.Equal("1", game.Pref("unlockedLevel2"));
        Assert.Equal("2", game.Pref("numberOfUnlockedLevelInWorldOne"));
    }

    /// <summary>
    /// The index 2 names Level 3. The level is fetched, unpacked into the cache's
    /// ScenesDecompressed folder, and the server's scenes version 1 is stored so later loads can
    /// tell whether the copy is current.
    /// </summary>
    [Fact]
    public void LevelPastTwoDownloadsDecompressesAndOpens()
    {
        var game = new Game().Returning();
        string output = game.Run(StartButton, "click GameControllerMainMenu.LoadLevel 2", "wait 6");
        Assert.Contains("scene: Level 3\n  Canvas/Level 3/pauseBtn: \"PAUSE\"", output);
        Assert.True(File.Exists(Path.Combine(game.Data, "cache", "ScenesDecompressed", "Level 3")));
        Assert.Equal("1", game.Pref("CurrentScenesVersion"));
    }

    /// <summary>
    /// The start screen names one other game. Back opens the promo menu with at least four slots.
    /// The promotion's store link carries its referrer percent-encoded (%3D for "=", %26 for
    /// "&amp;") with the StartCP campaign, so the source of each install can be told apart.
    /// </summary>
    [Fact]
    public void CrossPromotionShowsOtherGamesAndOpensTheirStorePages()
    {
        string output = new Game().Returning().Run(StartButton, "back", "click GameControllerMenu.OpenLink 1", "click GameControllerMenu.StartCrossPromoOpenLink");
        Assert.Contains("Canvas/logo/start promotion/name: \"ENCHANTED CASTLE\"", After(output, "start"));
        Assert.Matches("slot 4/name: \"[A-Z ]+\"", After(output, "back"));
        Assert.Contains("open url: market://details?id=com.lanredor.", After(output, "click GameControllerMenu.OpenLink"));
        Assert.Contains("open url: market://details?id=com.lanredor.HiddenObjectEnchantedCastle&referrer=utm_source%3DFTDHalloween%26utm_campaign%3DStartCP",
            After(output, "click GameControllerMenu.StartCrossPromoOpenLink"));
    }

    /// <summary>
    /// With no outside ad filling them, both native slots still register and show the game's own
    /// promotion. Its button link carries the NativeCP campaign rather than StartCP.
    /// </summary>
    [Fact]
    public void NativeAdSlotsFallBackToTheGamesOwnPromotions()
    {
        string output = new Game().Returning().Run(StartButton, "back", "press Canvas/crosPromoMenu/native ad 2/call to action button");
        string start = After(output, "start");
        Assert.Contains("registered native ad 1/ad", start);
        Assert.Contains("registered native ad 2/ad", start);
        Assert.Contains("native ad 2/ad/call to action: \"PLAY NOW\"", After(output, "back"));
        Assert.Contains("%26utm_campaign%3DNativeCP", After(output, "press"));
    }

    [Fact]
    public void BackKeyAsksBeforeTheGameQuits()
    {
        // The speech is typed out over time. Right after back, only its first words are there and
        // the closing "game?" is missing, SkipText completes it, and under the Passed preset
        // QuitGameButton 1 is the answer that quits.
        string output = new Game().Prefs(Passed).Run(StartButton, "back", "click CharacterMenu.SkipText", "click CharacterMenu.QuitGameButton 1");
        string asked = After(output, "back");
        Assert.Contains("open: levelMenu_1, characterMenu", asked);
        Assert.Matches("speech: \"Do [a-z ]*\"", asked);
        Assert.DoesNotContain("game?", asked);
        Assert.Contains("speech: \"Do you want to leave this game?\"", After(output, "click CharacterMenu.SkipText"));
        Assert.Contains("\nquit", After(output, "click CharacterMenu.QuitGameButton"));
    }

    /// <summary>
    /// With showNotificationsInt at 0 the button reads OFF. The first back leaves the language
    /// menu, the second leaves settings, ending on the level tab that settings was opened from.
    /// </summary>
    [Fact]
    public void SettingsAndLanguageMenusGoBackToTheLevelTab()
    {
        var game = new Game().Returning().Prefs("showNotificationsInt i 0");
        string output = game.Run(StartButton, "click GameControllerMenu.SettingsFromWorldsOrLevels", "press Canvas/settings/language button", "back", "back");
        Assert.Contains("notifications button: \"NOTIFICATIONS OFF\"", After(output, "click GameControllerMenu.SettingsFromWorldsOrLevels"));
        Assert.Contains("open: language\n", output);
        Assert.Contains("lngMalay: \"MALAY\"", output);
        Assert.Contains("open: levelMenu_1, settingsSubMenu", After(output, "back"));
    }

    /// <summary>
    /// Yes requests a reward video and returns to the level tab at once. Coins are not checked,
    /// since nothing here plays the video.
    /// </summary>
    [Fact]
    public void VideoForCoinsPromptAsksForTheVideo()
    {
        string output = new Game().Returning().Run(StartButton, "click GameControllerMenu.VideoForCoinsBtn", "click GameControllerMenu.VideoForCoinsYes");
        Assert.Contains("videoForCoinsMenu/title: \"Watch the video to get more coins\"", output);
        Assert.Contains("log: ads: reward video requested", After(output, "click GameControllerMenu.VideoForCoinsYes"));
        Assert.Contains("open: levelMenu_1, settingsSubMenu", After(output, "click GameControllerMenu.VideoForCoinsYes"));
    }

    [Fact]
    public void InternetIndicatorAndWiFiPrompt()
    {
        Assert.DoesNotContain("no internet", new Game().Prefs(Passed).Run(StartButton, "wait 2"));
        // A device with no network: a namespace of its own, whose loopback is down.
        string output = new Game().Prefs(Passed).Offline().Run(StartButton, "wait 2", "click GameControllerMenu.ClickOnTurnWiFiOnIcon", "click GameControllerMenu.TurnWiFiOnMenuButton");
        // After two seconds the missing connection shows the Wi-Fi icon. The button in that icon's
        // menu returns to the level tab.
        Assert.Contains("no internet: the Wi-Fi icon is shown", After(output, "wait 2"));
        Assert.Contains("turnWiFiOnMenu/turn on button: \"TURN NETWORK ON\"", After(output, "click GameControllerMenu.ClickOnTurnWiFiOnIcon"));
        Assert.Contains("open: levelMenu_1, settingsSubMenu", After(output, "click GameControllerMenu.TurnWiFiOnMenuButton"));
    }

    /// <summary>
    /// The same Game runs twice, so the save carries over. The first run's unlock opens the prompt
    /// and stores rateUsOneShown, and the second launch finds that flag and does not open it again.
    /// </summary>
    [Fact]
    public void RateUsPromptOpensOnceAfterAnUnlock()
    {
        var game = new Game().Returning().Prefs("starsWonLevel1 i 5");
        Assert.Contains("open: rateUsMenu", After(game.Run(StartButton, "wait 2"), "wait 2"));
        Assert.Equal("1", game.Pref("rateUsOneShown"));
        Assert.DoesNotContain("rateUsMenu", game.Run(StartButton, "wait 2"));
    }

    [Fact]
    public void MenuSounds()
    {
        // Clicking the clock twice leaves a second clock sound after the first click's section,
        // and swipe -30 turns one level page.
        string output = new Game().Prefs(Passed).Run(StartButton, "click GameControllerMenu.ClickOnClockInMenuSound", "click GameControllerMenu.ClickOnClockInMenuSound", "swipe -30");
        Assert.Contains("sound: menu music", After(output, "start"));
        Assert.Contains("sound: click", After(output, StartButton));
        Assert.Contains("sound: clock", After(output, "click GameControllerMenu.ClickOnClockInMenuSound"));
        Assert.Contains("sound: page scroll", After(output, "swipe"));
    }

    [Fact]
    public void ResumeWithoutTheExpectedAdGoesBackToTheFirstScene()
    {
        var game = new Game().Returning().Prefs("showNotificationsInt i 0");
        // The interstitial request and the ad-choices link come from the menu before level index 0
        // loads. Pausing in the level logs a scheduled notification, and after resume the game
        // returns to the Menu scene on the level tab, while showNotificationsInt keeps its seeded
        // 0.
        string output = game.Run(StartButton, "click GameControllerMenu.ShowCharboost", "click GameControllerMenu.FacebookAdChoucesButton",
            "click GameControllerMainMenu.LoadLevel 0", "wait 5", "pause", "resume", "wait 1", "quit");
        Assert.Contains("ads: interstitial 1 requested", output);
        Assert.Contains("open url: https://m.facebook.com/ads/ad_choices", output);
        Assert.Contains("log: notification: scheduled", After(output, "pause"));
        Assert.Contains("scene: Menu\nopen: levelMenu_1, settingsSubMenu", After(output, "wait 1"));
        Assert.Equal("0", game.Pref("showNotificationsInt"));
    }
}
