/*
 * Builds every scene's object tree in code and assigns the serialized fields that the game's
 * scripts read, then registers each builder with Engine by name. The order of registration is the
 * build index: Init is 0 and is the one booted, then the menu, the loading screen, the tutorial
 * and the levels. The engine runs a builder with its building flag set, so no Awake or OnEnable
 * fires until the whole tree exists and every reference is wired. The helpers create each object
 * under a parent component's transform, with its position and active state, and return the object
 * or its new component.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The scenes as the editor would hold them: each builder makes the scene's objects and wires every
/// field that the scripts read. Art, sounds and fonts are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The level menu has 14 pages, each PageWidth units wide; Print divides the content's x by
    /// PageWidth to get the page shown.
    /// </summary>
    public const int LevelPages = 14, Levels = GeneralSettings.numberOfLevels, PageWidth = 10;

    /// <summary>Registers the scenes in build order; levels 3 and up come only from their bundles.</summary>
    public static void Register()
    {
        Application.identifier = "com.lanredor." + GeneralSettings.GameName;
        Engine.RegisterScene("Init", Init);
        Engine.RegisterScene(Variables.menuSceneString, Menu);
        Engine.RegisterScene(Variables.loadingSceneString, Loading);
        // The tutorial gets build index 3, so "Level n" gets index 3 + n.
        Engine.RegisterScene("Tutorial", () => Level("Tutorial"));
        for (int n = 1; n <= Levels; n++)
        {
            // Declared inside the loop, so each lambda captures its own name and builds its own
            // level.
            string name = "Level " + n;
            // The third value is the scene's inBuild flag, true only for levels 1 and 2.
            Engine.RegisterScene(name, () => Level(name), n <= 2);
        }
    }

    static GameObject Obj(string name, Component parent = null, bool active = true)
    {
        // Every object gets a RectTransform, which lets At and LevelPagesFor cast any transform to
        // RectTransform.
        var go = new GameObject(name, true);
        // The parent is set before SetActive, so the active state is judged in the hierarchy;
        // while a builder runs, deactivating sends no OnDisable.
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Component parent = null, bool active = true) where T : Component, new()
    {
        // Each component gets its own new object, named after its role.
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, Component parent) { return Add<Text>(name, parent); }

    /// <summary>
    /// One label per parent, all with the same name, in the parents' order.
    /// </summary>
    static Text[] Labels(string name, Component[] parents) { return parents.Select(p => Label(name, p)).ToArray(); }

    static RectTransform At(string name, Component parent, float x)
    {
        var rect = (RectTransform)Obj(name, parent).transform;
        // Only x is set, on the anchored position.
        rect.anchoredPosition = new Vector2(x, 0);
        return rect;
    }

    static void Init()
    {
        // These root objects hold the managers that the other scenes use.
        Add<GeneralSettings>("GeneralSettings");
        Add<LanguageManager>("LanguageManager");
        var sound = Add<SoundManager>("SoundManager");
        sound.soundClick = Add<AudioSource>("click", sound);
        sound.backgroundMenuMusic = Add<AudioSource>("menu music", sound);
        sound.backgroundMusic = Add<AudioSource>("game music", sound);
        sound.soundClickOnClockInMenu = Add<AudioSource>("clock", sound);
        sound.soundMenusScroll = Add<AudioSource>("page scroll", sound);
        sound.soundLevelUnlock = Add<AudioSource>("level unlock", sound);
        var fonts = Add<FontManager>("FontManager");
        // The fonts are named blanks; Print compares each label's font with defaultFont to show
        // the name of any other.
        fonts.defaultFont = new Font { name = "default font" };
        fonts.thaiFont = new Font { name = "thai font" };
        // The tag lets GameObject.FindGameObjectWithTag find this object.
        Add<AssetsController>("AssetsController").gameObject.tag = "AssetsController";
        Add<BannerAndInterstital>("BannerAndInterstital");
    }

    static GameObject MenuRoot(string name, Component canvas)
    {
        // Every menu root is a child of the canvas and starts hidden, and Menu marks it, so
        // Print's "open:" line names exactly the menus that are active.
        var root = Obj(name, canvas, false);
        root.AddComponent<Menu>();
        return root;
    }

    static void Menu()
    {
        var canvas = Obj("Canvas").transform;
        var controller = Obj("GameController", canvas);
        var menuManager = controller.AddComponent<MenuManager>();
        var menu = controller.AddComponent<GameControllerMenu>();
        var main = controller.AddComponent<GameControllerMainMenu>();
        var m = menu.menus = new MenusInMenuScene();
        // Every public field of MenusInMenuScene gets a root named after the field, so a new field
        // gets its root without further code and m.language and the others exist before the labels
        // below go under them.
        foreach (var field in typeof(MenusInMenuScene).GetFields()) field.SetValue(m, MenuRoot(field.Name, canvas));
        var texts = menu.menuSettingsTexts = new MenuSettingsTexts();
        // Only the lng fields and selectYourLanguage go under the language menu; the remaining
        // fields are set one by one below, and any left out stay null.
        foreach (var field in typeof(MenuSettingsTexts).GetFields().Where(f => f.Name.StartsWith("lng") || f.Name == "selectYourLanguage"))
        {
            field.SetValue(texts, Label(field.Name, m.language.transform));
        }
        texts.settings = Label("title", m.settings.transform);
        texts.languageBtn = Label("language button", m.settings.transform);
        // The button is reached as "press Canvas/settings/language button" and opens the language
        // menu through MenuManager.
        texts.languageBtn.gameObject.AddComponent<Button>().onClick.AddListener(() => menuManager.ShowMenu(m.language));
        texts.notificationBtnText = Label("notifications button", m.settings.transform);
        texts.settingsFacebookLogInOut = Label("log in button", m.settings.transform);
        texts.rateThisApp = Label("title", m.rateUsMenu.transform);
        texts.rateBtn = Label("rate button", m.rateUsMenu.transform);
        texts.remindLater = Label("later button", m.rateUsMenu.transform);
        texts.thanksForRating = Label("thanks", m.rateUsMenu.transform);
        texts.wiFiNetworkText = Label("message", m.turnWiFiOnMenu.transform);
        texts.wifiNetworkBtn = Label("turn on button", m.turnWiFiOnMenu.transform);
        texts.facebookShare = Label("share button", m.successLogInMenu.transform);
        texts.facebookLike = Label("like button", m.successLogInMenu.transform);
        texts.facebookLoggedInText = Label("message", m.successLogInMenu.transform);
        // This button gets no listener here.
        Add<Button>("close button", m.successLogInMenu.transform);
        texts.moreSimilarGamesText = Label("title", m.crosPromoMenu.transform);

        menu.menuManagerScript = menuManager;
        menu.gameControllerMainMenu = main;
        menu.coins = Label("coins", m.settingsSubMenu.transform);
        // The icon starts hidden; Print reports it when it is active in the hierarchy.
        menu.wifiIcon = Obj("wifi icon", m.settingsSubMenu.transform, false);
        menu.fbButton = Obj("facebook button", m.settingsSubMenu.transform);
        menu.videoElements = new VideoForCoinsElements
        {
            videoTitle = Label("title", m.videoForCoinsMenu.transform),
            videoYes = Label("yes button", m.videoForCoinsMenu.transform),
            videoNo = Label("no button", m.videoForCoinsMenu.transform),
        };

        // The logo, with its start promotion, loupe and leaves.
        var logo = m.logo.transform;
        // The logo's labels are all children of the logo menu root.
        menu.logoTexts = new Logo
        {
            hiddenObjectText = Label("title", logo),
            gameText = Label("game name", logo),
            startButton = Label("start button", logo),
            freeSimilarGames = Label("free similar games", logo),
            logInFacebookText = Label("log in", logo),
        };
        var startPromo = Add<CrossPromotionAnimEvent>("start promotion", logo);
        // The loading Animator sits on a child, apart from the promotion's own Animator added
        // below.
        startPromo.loadingAnimator = Add<Animator>("loading", startPromo);
        menu.startCrossPromo = new StartCrossPromo
        {
            appImage = Add<RawImage>("icon", startPromo),
            appNameText = Label("name", startPromo),
            crossPromoAnimator = startPromo.gameObject.AddComponent<Animator>(),
        };
        // Only the icon and the name objects count as the promotion's objects.
        menu.startCrossPromo.crossPromoObjects = new[] { menu.startCrossPromo.appImage.gameObject, menu.startCrossPromo.appNameText.gameObject };
        // The logo event component sits on the logo menu root itself.
        menu.startElements = new StartBtnElements { logoEvent = m.logo.AddComponent<LogoAnimationAnimEvent>(), crossEvent = startPromo };
        var loupe = Add<LoupeController>("loupe", logo);
        loupe.loupe = At("glass", loupe, 0).gameObject;
        loupe.transparentSurface = At("surface", loupe, 0).gameObject;
        // The neutral points sit at x -30, 0 and 30.
        loupe.neutralFocusPoints = new[] { -30, 0, 30 }.Select(x => At("neutral point", loupe, x).gameObject).ToArray();
        // Each focus pair has its shown object at x and its hidden one at x + 5: -20 and -15, then
        // 20 and 25.
        loupe.objectsFocusPoints = new[] { -20, 20 }.Select(x => new LoupeController.ActiveObjects
        {
            visible = At("object shown", loupe, x).gameObject,
            hidden = At("object hidden", loupe, x + 5).gameObject,
        }).ToArray();
        // Particles, renderer, layer order and the controller all share one object.
        var leaves = Obj("leaves", logo);
        leaves.AddComponent<ParticleSystem>();
        leaves.AddComponent<Renderer>();
        leaves.AddComponent<MeshRendererOrderInLayer>();
        leaves.AddComponent<LeavesParticlesController>();

        // The exit promotion, with its slots and the native ad slots.
        var exit = m.crosPromoMenu.transform;
        // Four slots, each filling index i of both arrays with its icon and name.
        menu.exitCrossPromo = new ExitCrossPromo { appImage = new RawImage[4], appNameText = new Text[4] };
        for (int i = 0; i < 4; i++)
        {
            var slot = Obj("slot " + (i + 1), exit);
            menu.exitCrossPromo.appImage[i] = Add<RawImage>("icon", slot.transform);
            menu.exitCrossPromo.appNameText[i] = Label("name", slot.transform);
        }
        // Two native ad slots; the array holds the slot objects, not the ad components.
        menu.nativeElemets = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var slot = Obj("native ad " + (i + 1), exit);
            var ad = Add<NativeAdClass>("ad", slot.transform);
            // The ad choices object sits two levels down, under content under the ad.
            Obj("ad choices", Obj("content", ad).transform);
            ad.title = Label("title", ad);
            ad.callToAction = Label("call to action", ad);
            ad.coverImage = Add<Image>("cover", ad);
            // Four sprites with only a name each.
            ad.crossPromoImages = new[] { "EnchantedCastle", "FairyTale", "HouseCleaning", "MessyKitchen" }.Select(n => new Sprite { name = n }).ToArray();
            // Empty child objects, one for each named part of the ad layout.
            foreach (var part in new[] { "icon", "media", "body", "social", "sponsored" }) Obj(part, slot.transform);
            ad.callToActionButton = Add<Button>("call to action button", slot.transform);
            menu.nativeElemets[i] = slot;
        }

        // The character who asks before the player leaves.
        var character = m.characterMenu.AddComponent<CharacterMenu>();
        character.menuManager = menuManager;
        character.gameControllerMenu = menu;
        // The black background is a separate canvas child, hidden, outside the character menu.
        character.blackBackground = Obj("black background", canvas, false);
        character.frameText = Label("speech", m.characterMenu.transform);
        character.skipText = Label("skip", m.characterMenu.transform).gameObject;
        character.TapToContinueText = Label("tap to continue", m.characterMenu.transform).gameObject;
        // The yes and no group starts hidden; the quit labels below are its children.
        character.yesNoButtons = Obj("yes no", m.characterMenu.transform, false);
        texts.quitYes = Label("yes button", character.yesNoButtons.transform);
        texts.quitNo = Label("no button", character.yesNoButtons.transform);
        character.nextStepInTutorialButton = Add<Button>("next button", m.characterMenu.transform);

        // The pages go into the first level menu root.
        LevelPagesFor(main, menu, m.levelMenu_1.transform);
    }

    // The level menu: a scroll view of 14 pages, every third page a gap between levels.
    static void LevelPagesFor(GameControllerMainMenu main, GameControllerMenu menu, Transform levelMenu)
    {
        // The viewport is one page wide, and the content below is 14 pages, so 140 units wide.
        var view = Obj("level pages", levelMenu);
        ((RectTransform)view.transform).rect = new Rect(PageWidth, PageWidth);
        var scroll = view.AddComponent<ScrollRect>();
        scroll.content = (RectTransform)Obj("content", view.transform).transform;
        scroll.content.rect = new Rect(LevelPages * PageWidth, PageWidth);
        // Page p sits at x = p * 10: 0, 10, … 130.
        var pages = Enumerable.Range(0, LevelPages).Select(p => At("page " + p, scroll.content, p * PageWidth)).ToArray();
        // Pages 2, 5, 8 and 11 (index % 3 == 2) are gaps, which leaves 10 level pages: 0, 1, 3, 4,
        // 6, 7, 9, 10, 12 and 13.
        var levels = pages.Where((p, index) => index % 3 != 2).Select(p => p.gameObject).ToArray();
        var snap = view.AddComponent<HorizontalScrollSnap>();
        snap.center = Obj("center", view.transform);
        // The arrows are children of the level menu, not of the scrolling view.
        snap.leftButton = Obj("left arrow", levelMenu);
        snap.rightButton = Obj("right arrow", levelMenu);
        snap.elementsLevels = levels;

        main.scrollTransform = scroll.content;
        main._horizontalScrollSnap = snap;
        main.levelMenu = levelMenu.gameObject;
        main.menuManagerScript = menu.menuManagerScript;
        main.gameControllerMenu = menu;
        main.levels = levels;
        // Each level gets an Animator child whose transform holds its big stars.
        var art = levels.Select(l => Add<Animator>("art", l.transform).transform).ToArray();
        snap.elements = levels.Select(l => Obj("picture", l.transform)).ToArray();
        // The stars card, the next star card and the play button start active only on the first
        // level.
        var stars = levels.Select(l => Obj("stars card", l.transform, l == levels[0])).ToArray();
        var next = levels.Select(l => Obj("next star card", l.transform, l == levels[0])).ToArray();
        var play = levels.Select(l => Obj("play button", l.transform, l == levels[0])).ToArray();
        // Every level but the first gets a lock, 9 in all.
        var locks = levels.Skip(1).Select(l => Obj("lock", l.transform)).ToArray();
        foreach (var padlock in locks) Add<Animation>("padlock", padlock.transform);
        // These arrays skip the first level, so their index i is levels[i + 1]: the first lock and
        // play button belong to page 1.
        main.starsInfoCards = stars.Skip(1).ToArray();
        main.nextStarInfoCards = next.Skip(1).ToArray();
        main.playButtons = play.Skip(1).ToArray();
        main.locks = locks;
        // Star labels and fills cover all 10 levels, the first included.
        main.numberOfStars = Labels("stars", stars.Select(s => s.transform).ToArray());
        main.mainMenuStarsInLevel = stars.Select(s => Add<Image>("stars fill", s.transform)).ToArray();
        main.mainMenuLevelOneBigStars = art.Select(a => Obj("big stars", a)).ToArray();
        foreach (var big in main.mainMenuLevelOneBigStars)
        {
            // Five hidden stars under each level's big stars.
            for (int s = 1; s <= 5; s++) Obj("star " + s, big.transform, false);
        }
        main.pointsToNextStarText = Labels("points to next star", next.Select(n => n.transform).ToArray());
        // One unlock hint per lock, in the same order as main.locks.
        main.unlockNextLevelText = Labels("unlock hint", locks.Select(l => l.transform).ToArray());
        // The level texts share main's arrays, so both see the same Text objects.
        menu.levelsTexts = new LevelsTexts
        {
            lockTexts = main.unlockNextLevelText,
            pointsToNextStars = main.pointsToNextStarText,
            playButtons = Labels("label", play.Select(p => p.transform).ToArray()),
        };
    }

    static void Loading()
    {
        var canvas = Obj("Canvas").transform;
        var loading = Add<LoadingController>("LoadingController", canvas);
        // The Animator sits on a child of the fade panel, which starts hidden.
        loading.fadeAnim = Add<Animator>("fade", Obj("fade panel", canvas, false).transform);
        loading.loadingFill = Add<Image>("loading bar", canvas);
        // The bar starts empty.
        loading.loadingFill.fillAmount = 0;
        loading.loadingText = Label("loading", canvas);
        loading.fillArea = Obj("fill area", canvas);
        // Each group starts hidden, and its two lines are written straight into the controller's
        // fields through the out parameters.
        loading.regularObjects = Lines("regular", canvas, out loading.regularText1, out loading.regularText2);
        loading.timeAttackObjects = Lines("time attack", canvas, out loading.timeAttackText1, out loading.timeAttackText2);
        loading.turnOnNetTextObjects = Lines("turn on internet", canvas, out loading.turnOnNetText1, out loading.turnOnNetText2);
        loading.errorWhileDownloadingTextObjects = Lines("download error", canvas, out loading.errorText1, out loading.errorText2);
    }

    // A hidden group of two lines of text on the loading screen.
    static GameObject Lines(string name, Component canvas, out Text line1, out Text line2)
    {
        // Hidden at first, so the loading screen shows a group only by activating it.
        var group = Obj(name, canvas, false);
        line1 = Label("line 1", group.transform);
        line2 = Label("line 2", group.transform);
        return group;
    }

    // A level's or the tutorial's screen: only its labels, since its gameplay is not part of this code.
    static void Level(string name)
    {
        var canvas = Obj("Canvas").transform;
        // The component's object carries the scene's name.
        var texts = Add<LevelsMenuTexts>(name, canvas);
        // Only the public instance fields that LevelsMenuTexts declares itself, not inherited
        // ones, get a label named after the field; SetValue throws for a field that cannot hold a
        // Text.
        foreach (var field in typeof(LevelsMenuTexts).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) field.SetValue(texts, Label(field.Name, texts));
    }
}
