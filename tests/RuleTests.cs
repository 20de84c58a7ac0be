/*
 * Cases here pin down single rules behind the menus: what a later launch keeps, star thresholds
 * and unlocks, language choice, level download and caching, which games the promotion shows, what
 * the quit answers do, where back leads, and how level pages snap. Several reuse one Game across
 * Run calls so the save and the cache folder carry over, and they change prefs or Settings between
 * runs to steer the next launch. Settings holds variables such as LANGUAGE, the first one
 * Application.systemLanguage consults, and GAME_SERVER_DIR, which when pointed at a folder that
 * does not exist leaves nothing to fetch.
 */
using System.Text.Json.Nodes;
using static Game;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// LoadLevel counts from zero, so 2 opens Level 3, the level that is downloaded.
    /// </summary>
    const string LoadLevel3 = "click GameControllerMainMenu.LoadLevel 2";

    /// <summary>
    /// The first launch writes defaults: 250 coins and game number 1 even for level 10. The seeded
    /// 300 coins and game number 3 then survive the second launch, which only raises
    /// numberOfAppStarts to 2.
    /// </summary>
    [Fact]
    public void LaterLaunchKeepsTheSaveWhereTheFirstWritesDefaults()
    {
        var game = new Game().Prefs(Passed);
        Assert.Contains("coins: \"250\"", game.Run(StartButton));
        Assert.Equal("1", game.Pref("gameNumberInLevel10"));
        game.Prefs("coins i 300", "gameNumberInLevel1 i 3");
        Assert.Contains("coins: \"300\"", game.Run(StartButton));
        Assert.Equal("2", game.Pref("numberOfAppStarts"));
        Assert.Equal("3", game.Pref("gameNumberInLevel1"));
    }

    [Fact]
    public void PointsToTheNextStarFollowTheLevelsThresholds()
    {
        // Level 1: 50,000 points is past the first star (40,000), short of the second (79,000).
        // Level 2: past its fifth star (419,000), which counts as five stars won.
        string output = new Game().Returning().Prefs("pointsInLevel1 i 50000", "pointsInLevel2 i 420000", "unlockedLevel2 i 1",
            "numberOfUnlockedLevelInWorldOne i 2").Run(StartButton);
        // 79,000 − 50,000 = 29,000, printed with a thousands separator straight after the colon.
        Assert.Contains("page 0/next star card/points to next star: \"Points to next star:29,000\"", output);
        Assert.Contains("page 1/next star card/points to next star: \"You won all stars\"", output);
        // Points alone give level 2 all five stars here, with no starsWonLevel2 seeded.
        Assert.Contains("page 1/stars card/stars: \"5/5\"", output);
    }

    [Fact]
    public void FiveStarsUnlockTheNextLevelOnceAndTheUnlockIsKept()
    {
        var game = new Game().Returning().Prefs("starsWonLevel1 i 4", "remindMeLater i 0");
        string output = game.Run(StartButton, "wait 2");
        // Five stars are needed and four are won, so one remains, and the hint uses the singular.
        Assert.Contains("page 1/lock/unlock hint: \"You need 1 star to unlock this level\"", output);
        Assert.DoesNotContain("sound: level unlock", output);
        game.Prefs("starsWonLevel1 i 5");
        output = game.Run(StartButton, "wait 2");
        // The unlock is reported to analytics when it happens.
        Assert.Contains("log: analytics: world 1 level 2 unlocked", output);
        output = game.Run(StartButton, "wait 2");
        // A third launch finds level 2 already unlocked, so no sound plays, its page offers PLAY,
        // and the count stays 2 rather than rising again.
        Assert.DoesNotContain("sound: level unlock", output);
        Assert.Contains("page 1/play button/label: \"PLAY\"", output);
        Assert.Equal("2", game.Pref("numberOfUnlockedLevelInWorldOne"));
    }

    [Fact]
    public void UnlockHintCountsTheStarsStillNeededAfterALanguageChange()
    {
        // Level 1 has 2 of the 5 stars needed, leaving 3. After switching to German and returning
        // to the main menu, the hint is rebuilt with the same count in the new language.
        string output = new Game().Returning().Prefs("starsWonLevel1 i 2").Run(StartButton, "click GameControllerMenu.SettingsFromWorldsOrLevels",
            "click GameControllerMenu.SetLanguageInMenu _de", "click GameControllerMenu.ShowMainMenu");
        Assert.Contains("page 1/lock/unlock hint: \"You need 3 stars to unlock this level\"", After(output, StartButton));
        Assert.Contains("page 1/lock/unlock hint: \"Du brauchst 3 Sterne, um dieses Level freizuschalten\"", After(output, "click GameControllerMenu.ShowMainMenu"));
    }

    [Fact]
    public void DeviceLanguagePicksItsFileAndOthersFallToEnglish()
    {
        // For "de_DE.UTF-8", systemLanguage drops ".UTF-8", turns "de_DE" into "de-DE", and takes
        // the parent culture's English name "German". Serbian locales map to SerboCroatian and the
        // _sr file, while locales whose language is not in SystemLanguage, such as Malay, end in
        // English.
        foreach (var (device, file) in new[] { ("de_DE.UTF-8", "_de"), ("sr_RS", "_sr"), ("ms_MY", "_en"), ("C", "_en") })
        {
            var game = new Game();
            game.Settings["LANGUAGE"] = device;
            game.Run();
            Assert.Equal(file, game.Pref("choosenLanguage"));
        }
        // A language already saved wins over the device language on launch.
        var saved = new Game().Prefs("choosenLanguage s _ja");
        Assert.Contains("title: \"隠しオブジェクト\"", saved.Run());
    }

    [Fact]
    public void LevelDownloadFollowsTheStoredVersionAndTheCache()
    {
        var game = new Game().Returning();
        game.Run(StartButton, LoadLevel3, "wait 6");
        // The compressed download kept in the cache is what later loads fall back on.
        string cached = Path.Combine(game.Data, "cache", "ScenesCompressed", "Level 3");
        byte[] level3 = File.ReadAllBytes(cached);

        // Offline, the cached copy is used.
        game.Settings["GAME_SERVER_DIR"] = Path.Combine(game.Data, "no server");
        Assert.Contains("scene: Level 3", game.Run(StartButton, LoadLevel3, "wait 6"));

        // A stored version that differs from the server's downloads the level again.
        game.Settings.Remove("GAME_SERVER_DIR");
        // Level 4's bytes in the cache and a stored version of 0 make the cached copy both wrong
        // and out of date. Level 3 must be fetched again, which the final byte comparison proves.
        File.WriteAllBytes(cached, File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "server", "Unity5_6", "FTDHalloween", "Android", "Level 4")));
        game.Prefs("CurrentScenesVersion s 0");
        Assert.Contains("scene: Level 3", game.Run(StartButton, LoadLevel3, "wait 6"));
        Assert.Equal(level3, File.ReadAllBytes(cached));
    }

    [Fact]
    public void CrossPromotionWithNothingToHaveStaysHidden()
    {
        var game = new Game().Returning();
        game.Settings["GAME_SERVER_DIR"] = Path.Combine(game.Data, "no server");
        string output = game.Run("wait 3", StartButton, "back");
        // With nothing fetched, the start promotion has an empty name and the cross-promo JSON
        // version stays 0.
        Assert.Contains("start promotion/name: \"\"", output);
        Assert.Equal("0", game.Pref("CurrentCrossPromoJSONVersion"));
        // Back then skips the empty promo menu and opens only the character menu beside the level
        // tab.
        Assert.Contains("open: levelMenu_1, characterMenu", After(output, "back"));
    }

    [Fact]
    public void StartPromotionNeverShowsTheRunningGameAndNamesGamesInTheChosenLanguage()
    {
        // A server whose list starts with this very game.
        var game = new Game().Returning().Prefs("choosenLanguage s _de");
        string server = Path.Combine(game.Data, "server");
        // The server files are copied to the data folder so the list can be edited without
        // touching the shipped copy.
        foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "server"), "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(server, Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "server"), file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        string json = Path.Combine(server, "cross_promotion_hidden_objects.json");
        var list = JsonNode.Parse(File.ReadAllText(json));
        var first = list["game"][0];
        list["game"].AsArray().RemoveAt(0);
        // Removing the first entry and reinserting it at index 1 swaps the first two games.
        list["game"].AsArray().Insert(1, first);
        File.WriteAllText(json, list.ToJsonString());
        game.Settings["GAME_SERVER_DIR"] = server;
        string output = game.Run(StartButton, "back");
        Assert.Contains("start promotion/name: \"VERZAUBERTES SCHLOSS\"", output);
        // Each slot must name one of the other games in German.
        Assert.Matches("slot 1/name: \"(VERZAUBERTES SCHLOSS|HALLOWEEN|MÄRCHEN|HAUSPUTZ|UNORDENTLICHE KÜCHE)\"", After(output, "back"));
    }

    [Fact]
    public void StalledLevelDownloadShowsTheErrorAndGoesBackToTheMenu()
    {
        var game = new Game().Returning();
        game.Settings["GAME_SERVER_DIR"] = Path.Combine(game.Data, "no server");
        // After 2 seconds without progress the internet prompt shows, after 8 more the download
        // counts as failed, and after 3 more the menu returns.
        string output = game.Run(StartButton, LoadLevel3, "wait 2", "wait 8", "wait 3");
        Assert.Contains("turn on internet/line 1: \"Internet is needed to download new levels.\"", After(output, "wait 2"));
        Assert.Contains("download error/line 1: \"There was error while downloading new levels.\"", After(output, "wait 8"));
        Assert.Contains("scene: Menu\nopen: levelMenu_1, settingsSubMenu", After(output, "wait 3"));
    }

    [Fact]
    public void QuitQuestionsYesAndNoDependOnThePromotionBundle()
    {
        // Under the Passed preset, answer 0 keeps the game open and goes back to the level tab.
        string without = new Game().Prefs(Passed).Run(StartButton, "back", "wait 1", "click CharacterMenu.QuitGameButton 0");
        Assert.DoesNotContain("\nquit", without);
        Assert.Contains("open: levelMenu_1, settingsSubMenu", After(without, "click CharacterMenu.QuitGameButton"));
        // With a promotion bundle, answer 1 opens the promo menu with its own question, and only
        // answer 0 there quits.
        string with = new Game().Returning().Run(StartButton, "back", "wait 1", "click CharacterMenu.QuitGameButton 1", "click CharacterMenu.QuitGameButton 0");
        Assert.Contains("speech: \"Are you ready for our new games?\"", with);
        Assert.Contains("open: crosPromoMenu\n", After(with, "click CharacterMenu.QuitGameButton 1"));
        Assert.Contains("\nquit", After(with, "click CharacterMenu.QuitGameButton 0"));
    }

    [Fact]
    public void BackKeyRouting()
    {
        // Splitting on each back's header puts the transcript before the first back in backs[0],
        // so backs[1] to backs[4] belong to the four backs in order.
        string[] backs = new Game().Returning().Run("back", StartButton, "click GameControllerMenu.VideoForCoinsBtn", "back", "back", "back").Split("\n== back");
        // Back on the logo screen reopens the logo. Back from the video prompt returns to the
        // level tab, and back on the level tab opens the character and promo menus, which a
        // further back keeps open.
        Assert.Contains("open: logo\n", backs[1]);
        Assert.Contains("open: levelMenu_1, settingsSubMenu", backs[2]);
        Assert.Contains("open: characterMenu, crosPromoMenu", backs[3]);
        Assert.Contains("open: characterMenu, crosPromoMenu", backs[4]);
    }

    [Fact]
    public void LevelPagesLeaveOutEveryThirdPageAndArrowsPointToTheLastUnlockedLevel()
    {
        var game = new Game().Returning().Prefs("unlockedLevel2 i 1", "unlockedLevel3 i 1", "unlockedLevel4 i 1", "numberOfUnlockedLevelInWorldOne i 4");
        // A positive swipe drags toward earlier pages and a negative one toward later pages, and
        // each wait lets the pages settle before the next step.
        string output = game.Run(StartButton, "swipe 20", "wait 0.5", "click HorizontalScrollSnap.ScrollRightToUnlocked", "wait 2", "swipe -30", "wait 1", "swipe -30", "wait 1", "swipe -30", "wait 1");
        // Four levels are unlocked, yet the pages open on page 0 with a right arrow pointing
        // toward them.
        Assert.Contains("level pages: page 0 shown, right arrow", After(output, StartButton));
        // Pages dragged past the first one come back to it once the finger lifts.
        Assert.Contains("level pages: page 0 shown, right arrow", After(output, "wait 0.5"));
        // The fourth level stands on page 4: page 2 is left out.
        Assert.EndsWith("level pages: page 4 shown", After(output, "wait 2"));
        Assert.Contains("level pages: page 7 shown, left arrow", After(output, "wait 1"));
        // The pages open on page 0, so the next page is page 1.
        Assert.Contains("level pages: page 1 shown", After(game.Run(StartButton, "click HorizontalScrollSnap.NextScreen", "wait 1"), "wait 1"));
    }
}
