/*
 * Builds each scene's object tree by hand when the engine asks for a scene by name, and wires the
 * game scripts' inspector fields to those objects and to each other. Host.Reset hands Build and
 * BuildIndex to the engine. Build chooses a builder by scene name, and any name it doesn't list is
 * built as a level. Small helpers create named, parented objects, attach components and hook
 * button listeners. Track is the only shared state: it is cleared on every build and filled only
 * by the level builder, for Host's physics to read.
 */
using System.Collections.Generic;
using LanleRex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part of each scene: the objects, scripts and inspector wiring that the game's scripts
/// use, and nothing else. Sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Together these give 36 levels. Each is named by its number, both in the build index and on
    /// its level-select button.
    /// </summary>
    public const int Pages = 2;
    public const int LevelsPerPage = 18;

    /// <summary>Build index 0 is LoadingScene; levels are named by their number.</summary>
    public static string[] BuildIndex()
    {
        // The order fixes the indices: LoadingScene is at 0 and the menus follow. Level n then
        // sits at build index n + 3, so level 1 is at 4 and level 36 at 39.
        List<string> names = new List<string> { "LoadingScene", "Signup", "WelcomeGUI", "Levels" };
        for (int level = 1; level <= Pages * LevelsPerPage; level++)
            names.Add(level.ToString());
        return names.ToArray();
    }

    /// <summary>The coins, obstacles and finish of the current level, for the host's physics.</summary>
    public static readonly List<GameObject> Track = new List<GameObject>();

    public static void Build(string scene)
    {
        // Cleared before any builder runs, so a menu scene leaves Track empty and Host's Roll
        // finds no props left over from the previous level.
        Track.Clear();
        switch (scene)
        {
            case "LoadingScene": LoadingScene(); break;
            // Signup gets no objects at all.
            case "Signup": break;
            case "WelcomeGUI": WelcomeGUI(); break;
            case "Levels": Levels(); break;
            // Every other name, including "1" to "36", builds the same level, so all levels share
            // one track.
            default: Level(); break;
        }
    }

    static void LoadingScene()
    {
        // The screen sits on a root named "LoadingScene", which is the name Host.Load searches
        // for.
        LoadingScreen screen = Add<LoadingScreen>("LoadingScene", null);
        GameObject root = screen.gameObject;
        screen.slider = Add<Slider>("LoadingBar", root);
        screen.hintText = Add<Text>("Hint", root);
        screen.hintAnim = screen.hintText.gameObject.AddComponent<Animator>();
        screen.fadeAnimation = Add<Animator>("Fade", root);
        screen.canvasAlpha = screen.fadeAnimation.gameObject.AddComponent<CanvasGroup>();
        // The tap text starts inactive, and Host.Load keeps running frames until it is active and
        // the bar is full. The field keeps the GameObject, so its Text is fetched again to set the
        // label.
        screen.tapscreenText = Add<Text>("TapScreen", root, false).gameObject;
        screen.tapscreenText.GetComponent<Text>().text = "Tap to continue";
        screen.hints = new[] { "Coins buy powerups in the shop", "Every level has three goals", "Beating a level earns experience", "Dodge the obstacles" };
    }

    static void WelcomeGUI()
    {
        PlayerDataController pData = Add<PlayerDataController>("PlayerData", null);
        DevConsole dev = Add<DevConsole>("DebugConsole", null);
        GameObject achievements = Obj("Achievements", null);
        AchievementsIO achIO = achievements.AddComponent<AchievementsIO>();
        AchievementsController aContr = achievements.AddComponent<AchievementsController>();
        InboxIO inboxIO = Add<InboxIO>("Inbox", null);
        DailyRewards daily = Add<DailyRewards>("DailyRewards", null);
        // Two rewards means ClaimPrize cycles days 1, 2, 1, … through last % 2 + 1. For example, a
        // stored day of 0 gives day 1, 1 gives 2, and 2 gives 1.
        daily.rewards = new List<Reward> { new Reward { unit = "coins", reward = 50, sprite = Art("coins") }, new Reward { unit = "coins", reward = 100, sprite = Art("coins") } };
        Add<IntegrationDailyRewards>("DailyRewardsIntegration", null);

        // Holds the menu scripts under the name "MainMenu", which Program searches for, and one
        // Animator that the inbox and achievement controllers also get as shopAnim.
        GameObject root = Obj("MainMenu", null);
        Animator anim = root.AddComponent<Animator>();
        MainMenuGUI menu = root.AddComponent<MainMenuGUI>();
        StatsGUI stats = root.AddComponent<StatsGUI>();
        HelpGUI help = root.AddComponent<HelpGUI>();
        StoreManager store = root.AddComponent<StoreManager>();
        AdManager ads = root.AddComponent<AdManager>();
        // Stats and store share the scene's one PlayerDataController, and the ad manager reaches
        // the store.
        stats.pData = store.pData = pData;
        ads.store_manager = store;

        // The array order fixes the indices used below: 0 settings, 2 shop, 3 achievements, 4 help
        // and 7 dev. The ShowPanel buttons pass these numbers. All panels start inactive.
        string[] panelNames = { "SettingsPanel", "CreditsPanel", "ShopPanel", "AchievementsPanel", "HelpPanel", "ProfilePanel", "SoundPanel", "DevPanel" };
        menu.panels = new GameObject[panelNames.Length];
        for (int i = 0; i < panelNames.Length; i++)
            menu.panels[i] = Obj(panelNames[i], root, false);
        menu.pData = pData;
        menu.aContr = aContr;
        menu.achIO = achIO;
        menu.inboxIO = inboxIO;
        menu.stats = stats;
        menu.dev = dev;
        menu.rewardPanel = Obj("RewardPanel", root, false);
        menu.statsPanel = Obj("StatsPanel", root, false);
        menu.dimPanel = Obj("DimPanel", root, false);
        menu.playerImage = Add<Image>("Avatar", root);
        menu.maleGender = Art("male");
        menu.femaleGender = Art("female");
        menu.TotalCoinsMainMenu = Add<Text>("Coins", root);
        // The console text lives inside the dev panel (index 7), so it is only seen when that
        // panel is shown.
        dev.console = Add<Text>("ConsoleText", menu.panels[7]);

        GameObject inboxPanel = Obj("InboxPanel", root, false);
        InboxController iContr = inboxPanel.AddComponent<InboxController>();
        iContr.inboxPanel = Obj("Rows", inboxPanel);
        // The reward row is built once under an inactive root, so it stays out of sight, and is
        // handed to InboxController as its row prefab.
        GameObject row = Obj("RewardRow", Obj("Prefabs", null, false));
        Add<Text>("RewardMessage", row);
        Add<Text>("PrizeText", row);
        Add<Button>("BtnAcceptReward", row);
        iContr.rewardPrefab = row;
        iContr.dimUIPanel = menu.dimPanel;
        iContr.inboxIO = inboxIO;
        iContr.pData = pData;
        iContr.shopAnim = anim;

        GameObject achPanel = menu.panels[3];
        achIO.achievementsPanel = aContr.achievementsPanel = achPanel;
        aContr.shopPanel = menu.panels[2];
        aContr.dimScreenPanel = menu.dimPanel;
        aContr.inboxPanel = inboxPanel;
        aContr.io = achIO;
        aContr.pData = pData;
        aContr.inboxIO = inboxIO;
        aContr.iContr = iContr;
        aContr.notifGO = Obj("Notification", root);
        aContr.shopAnim = anim;
        // Each call makes one achievement row under the panel. It returns the label and passes
        // back the reward text, progress bar and hidden done image through out parameters. The
        // Tutorial row discards its bar.
        aContr.levelText = Row(achPanel, "Level", out aContr.levelRewardText, out aContr.levelProgress, out aContr.levelCompImage);
        aContr.starText = Row(achPanel, "Star", out aContr.starRewardText, out aContr.starProgress, out aContr.starCompImage);
        aContr.coinText = Row(achPanel, "Coin", out aContr.coinRewardText, out aContr.coinProgress, out aContr.coinCompImage);
        aContr.tutorialText = Row(achPanel, "Tutorial", out aContr.tutorialRewardText, out _, out aContr.tutorialCompImage);
        aContr.purchaseText = Row(achPanel, "Purchase", out aContr.purchaseRewardText, out aContr.purchaseProgress, out aContr.purchaseCompImage);
        aContr.failText = Row(achPanel, "Fail", out aContr.failRewardText, out aContr.failProgress, out aContr.failCompImage);
        aContr.pLevelText = Row(achPanel, "PlayerLevel", out aContr.pLevelRewardText, out aContr.pLevelProgress, out aContr.pLevelCompImage);

        help.helpPanel = menu.panels[4];
        help.dimPanel = menu.dimPanel;
        help.helpPanels = new GameObject[3];
        help.helpTitles = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            // page is copied on each pass, so every listener captures its own 1, 2 or 3. Capturing
            // i would give every button the value i has after the loop, which is 3.
            int page = i + 1;
            help.helpPanels[i] = Obj("Page" + page, help.helpPanel, false);
            help.helpTitles[i] = Add<Text>("Title" + page, help.helpPanel);
            Btn("BtnPage" + page, help.helpPanel, () => help.GoToMenu(page));
        }

        // Each button gets exactly one listener. Host.Press finds buttons by these names, for
        // example "BtnPlay" in Host.ToLevels.
        Btn("BtnPlay", root, menu.ShowLevelPanel);
        Btn("BtnSettings", root, () => menu.ShowPanel(0));
        Btn("BtnShop", root, () => menu.ShowPanel(2));
        Btn("BtnAchievements", root, () => menu.ShowPanel(3));
        // Inbox opens directly: it shows the inbox and the dim panel without going through
        // MainMenuGUI.
        Btn("BtnInbox", root, () => { inboxPanel.SetActive(true); menu.dimPanel.SetActive(true); });
        Btn("BtnHelp", root, menu.ShowHelpPanel);
        Btn("BtnDev", root, menu.ShowDevPanel);
        Btn("BtnDailyReward", root, menu.ShowDailyRewardPanel);
        Btn("BtnStats", root, menu.ShowStatsPanel);
        Btn("BtnEasy", menu.panels[0], () => menu.SetDifficulty(1));
        Btn("BtnMedium", menu.panels[0], () => menu.SetDifficulty(2));
        Btn("BtnHard", menu.panels[0], () => menu.SetDifficulty(3));
        Btn("BtnWatchAd", menu.panels[2], ads.ShowAd);
        Btn("BtnHideAchievements", achPanel, aContr.HideAchievements);
        Btn("BtnCheckAchievements", achPanel, aContr.ForceAchievementCheck);
        Btn("BtnCloseInbox", inboxPanel, iContr.CloseInboxPanel);
        Btn("BtnHelpBack", help.helpPanel, help.ReturnMain);
        Btn("BtnResetTutorial", help.helpPanel, help.ResetTutorial);
        Btn("BtnLevelUp", menu.panels[7], menu.IncreasePlayerLevel);
        Btn("BtnDeletePrefs", menu.panels[7], menu.ResetPlayerPrefs);
        Btn("BtnClaim", menu.rewardPanel, daily.ClaimPrize);
    }

    static void Levels()
    {
        PlayerDataController pData = Add<PlayerDataController>("PlayerData", null);
        DevConsole dev = Add<DevConsole>("DebugConsole", null);
        dev.console = Add<Text>("ConsoleText", dev.gameObject);
        Quests quests = Add<Quests>("Quests", null);
        quests.pData = pData;
        GameManager gm = Add<GameManager>("GameManager", null);

        // The root name "LevelSelect" is what Host.ToLevels searches for once missions exist.
        LevelGUI gui = Add<LevelGUI>("LevelSelect", null);
        GameObject root = gui.gameObject;
        gui.pData = pData;
        gui.pager = Add<Text>("Pager", root);
        gui.starCounter = Add<Text>("Stars", root);
        gui.coinCounter = Add<Text>("Coins", root);
        gui.playerName = Add<Text>("PlayerName", root);
        gui.playerLevel = Add<Text>("PlayerLevel", root);
        gui.playerExp = Add<Text>("PlayerExp", root);
        gui.expSlider = Add<Slider>("ExpBar", root);
        gui.playerImage = Add<Image>("Avatar", root);
        gui.maleGender = Art("male");
        gui.femaleGender = Art("female");
        Btn("BtnNext", root, gui.NextLayout);
        Btn("BtnPrevious", root, gui.PreviousLayout);

        MissionController mission = Add<MissionController>("MissionPanel", null);
        GameObject panel = mission.gameObject;
        mission.levelText = Add<Text>("Stage", panel);
        mission.missionAText = Add<Text>("MissionA", panel);
        mission.missionBText = Add<Text>("MissionB", panel);
        mission.missionCText = Add<Text>("MissionC", panel);
        mission.missionAImage = Add<Image>("MissionAImage", panel);
        mission.missionBImage = Add<Image>("MissionBImage", panel);
        mission.missionCImage = Add<Image>("MissionCImage", panel);
        mission.basicImg = Add<Image>("BasicAbility", panel);
        mission.specialImg = Add<Image>("SpecialAbility", panel);
        mission.magnetImg = Obj("Magnet", panel);
        mission.doubleImg = Obj("DoubleCoins", panel);
        mission.jumpSprite = Art("jump");
        mission.phaseSprite = Art("phase");
        mission.missileSprite = Art("missile");
        mission.slowSprite = Art("slow");
        mission.megaSprite = Art("megajump");
        mission.gm = gm;
        mission.pData = pData;
        mission.quest = quests;
        // Plays whatever level a level button last stored in the same GameManager. It loads the
        // scene of that name, which Build then makes with Level.
        Btn("BtnPlayLevel", panel, gm.PlayLevel);
        Btn("BtnBack", panel, mission.ReturnImageMainMenu);
        Btn("BtnMenu", panel, mission.ReturnMainMenu);
        Btn("BtnResetProgress", panel, mission.ResetProgress);

        // Only page 1 starts active.
        gui.pages = new GameObject[Pages];
        for (int p = 0; p < Pages; p++)
        {
            gui.pages[p] = Obj("Page" + (p + 1), root, p == 0);
            // Page p holds levels p·18 + 1 to (p + 1)·18. For example, p = 0 gives 1 to 18 and p =
            // 1 gives 19 to 36.
            for (int level = p * LevelsPerPage + 1; level <= (p + 1) * LevelsPerPage; level++)
            {
                GameObject button = Obj(level.ToString(), gui.pages[p]);
                MissionConstructor constructor = button.AddComponent<MissionConstructor>();
                // Cycles the mission type through 1 to 4: level 1 gets 1, level 4 gets 4, level 5
                // gets 1, level 18 gets 2.
                constructor.missionType = (level - 1) % 4 + 1;
                constructor.quests = quests;
                constructor.pData = pData;
                constructor.levelGui = gui;
                // ??= keeps the first constructor, level 1's, and ignores all later ones.
                mission.mc = mission.mc ?? constructor;
                StarController stars = button.AddComponent<StarController>();
                stars.pData = pData;
                stars.stars = new[] { Obj("Star1", button, false), Obj("Star2", button, false), Obj("Star3", button, false) };
                // button is declared inside the loop, so each listener keeps its own object. The
                // level is stored before ShowQuest runs, so the panel reads the new selection.
                button.AddComponent<Button>().onClick.AddListener(() => { gm.SetLevelSelected(button); mission.ShowQuest(); });
            }
        }
    }

    static void Level()
    {
        PlayerDataController pData = Add<PlayerDataController>("PlayerData", null);
        DevConsole dev = Add<DevConsole>("DebugConsole", null);
        dev.console = Add<Text>("ConsoleText", dev.gameObject);
        GameManager gm = Add<GameManager>("GameManager", null);
        // The Animator sits on the GameManager. ShowLevelComplete sets its showLevelComplete flag,
        // which Program polls.
        gm.panelAnim = gm.gameObject.AddComponent<Animator>();

        GameObject canvas = Obj("Canvas", null);
        Add<Text>("Score_Coin", Obj("TextBg", Obj("TotalCoin", Obj("TextUI", canvas))));
        GameObject panels = Obj("Panels", canvas);
        GameObject completePanel = Obj("LevelComplete", panels);
        Add<Text>("CoinText", Obj("CoinUI", Obj("SettingUI", completePanel)));
        // Found through the panel's name "LevelComplete" by Program after the run.
        LevelComplete complete = completePanel.AddComponent<LevelComplete>();
        complete.levelText = Add<Text>("LevelText", completePanel);
        complete.playerLevel = Add<Text>("PlayerLevel", completePanel);
        complete.playerExp = Add<Text>("PlayerExp", completePanel);
        complete.playerExpGained = Add<Text>("ExpGained", completePanel);
        complete.expSlider = Add<Slider>("ExpBar", completePanel);
        complete.stars = Stars(completePanel);
        complete.bg_star = Art("star_empty");
        complete.full_star = Art("star_full");
        complete.gm = gm;
        GameObject failPanel = Obj("FailLevel", panels);
        Add<Text>("CoinText", Obj("Coins", Obj("FailUI", failPanel)));
        LevelFail fail = failPanel.AddComponent<LevelFail>();
        fail.stars = Stars(failPanel);
        // The fail panel reuses the complete panel's two star sprites.
        fail.bg_star = complete.bg_star;
        fail.full_star = complete.full_star;
        fail.gm = gm;
        failPanel.AddComponent<Insults>().insult = Add<Text>("Taunt", failPanel);
        Credits credits = panels.AddComponent<Credits>();
        Btn("BtnRestart", panels, credits.Restart);
        Btn("BtnQuit", panels, credits.Quit);

        // Named "Player" because Host's Roll and Steer look it up by that name. The Collider comes
        // first, and contacts are delivered to PlayerController's OnTriggerEnter.
        GameObject player = Obj("Player", null);
        player.AddComponent<Collider>();
        player.AddComponent<PlayerController>().gm = gm;
        player.AddComponent<CoinUI>();
        MissionController mission = player.AddComponent<MissionController>();
        mission.gm = gm;
        mission.pData = pData;
        mission.dev = dev;
        Btn("BtnMenu", panels, mission.ReturnMainMenu);
        // Added after PlayerController, which Powerups.Start fetches with GetComponent on this
        // same object.
        Powerups powerups = player.AddComponent<Powerups>();
        foreach (string ability in new[] { "Jump", "Phase", "Megajump", "Missile", "Slow" })
            Btn("Btn" + ability, canvas, () => powerups.UseAbility(ability));

        // Coins lie in lane x = 0 every 4 units, from z = 4 to 160. Obstacles stand at x = 2 at z
        // = 40, 80, 120 and 160, and the finish is at x = 0, z = 200. Roll only makes contact when
        // the lanes differ by less than 1, so a player in lane 0 takes every coin, misses every
        // obstacle and stops at the finish.
        for (int i = 1; i <= 40; i++)
            Track.Add(Prop("Coin" + i, "Coins", 0f, 4f * i));
        for (int i = 1; i <= 4; i++)
            Track.Add(Prop("Obstacle" + i, "Obstacle", 2f, 40f * i));
        Track.Add(Prop("Finish", "Finish", 0f, 200f));
        // The finish is the last Track entry, added just above. PlayerMovement measures completion
        // against its z.
        player.AddComponent<PlayerMovement>().finish = Track[Track.Count - 1].transform;

        FollowPlayer follow = Add<FollowPlayer>("Main Camera", null);
        follow.player = player.transform;
        // Keeps the camera 2 units above and 5 behind the player.
        follow.offset = new Vector3(0f, 2f, -5f);
    }

    /// <summary>
    /// SetParent with false keeps local coordinates. The active flag is set last, and an inactive
    /// parent also hides its active children in the hierarchy.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.SetParent(parent.transform, false);
        gameObject.SetActive(active);
        return gameObject;
    }

    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static void Btn(string name, GameObject parent, UnityAction onClick)
    {
        Add<Button>(name, parent).onClick.AddListener(onClick);
    }

    /// <summary>
    /// A bare sprite that carries only its name. These names are what Program prints, such as the
    /// avatar and star sprites.
    /// </summary>
    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static Text Row(GameObject panel, string name, out Text reward, out Slider bar, out Image done)
    {
        GameObject row = Obj(name, panel);
        reward = Add<Text>("Reward", row);
        bar = Add<Slider>("Bar", row);
        done = Add<Image>("Done", row, false);
        return Add<Text>("Label", row);
    }

    /// <summary>
    /// Each star is an Image, so its sprite can be swapped and read back, as Program does with
    /// sprite.name.
    /// </summary>
    static GameObject[] Stars(GameObject panel)
    {
        return new[] { Add<Image>("Star1", panel).gameObject, Add<Image>("Star2", panel).gameObject, Add<Image>("Star3", panel).gameObject };
    }

    /// <summary>
    /// A root-level prop with a tag, a position and a Collider. Roll hands this Collider to
    /// OnTriggerEnter and stops the player on any tag other than "Coins".
    /// </summary>
    static GameObject Prop(string name, string tag, float x, float z)
    {
        GameObject prop = Obj(name, null);
        prop.tag = tag;
        prop.transform.position = new Vector3(x, 0f, z);
        prop.AddComponent<Collider>();
        return prop;
    }
}
