// Plays the host's part (Unity is not rebuilt): starts the game server stand-in, builds a small
// scene of real game objects as the game's scenes hold them, sets the game's behaviours going and
// runs frames until stopped with Ctrl+C.
using System;
using System.Threading;
using UnityEngine;

public static class HostExample
{
    /// <summary>
    /// The scene: the game's start, its camera, labels, intro and attribution, a small world (a
    /// camera, a mesh, a player holding an inactive sword) mirrored by RemoteBrain, the debug
    /// console, the Facebook login button, the multiplayer ladder's screens, the leaderboard screen,
    /// a fight, the front end's screen controller, the map screen (hidden), and the shop, opened on
    /// its special offers.
    /// </summary>
    public static void BuildScene()
    {
        new GameObject("Game").AddComponent<StartupFlow>();
        new GameObject("Player Activity").AddComponent<UpdatePlayerActivity>();

        GameObject uiCamera = new GameObject("UI Camera");
        uiCamera.AddComponent<Camera>().orthographic = true;
        uiCamera.AddComponent<UICameraHandle>();
        Label<SetLabelToBuildNumber>("Build Label", "Build ###");
        Label<SetLabelToVersionNumber>("Version Label", "v###");

        GameObject intro = new GameObject("Intro");
        intro.AddComponent<IntroSequence>();
        intro.SetActive(false);
        intro.AddComponent<PlayMovie>()._Timeline = intro.AddComponent<Timeline>();
        intro.AddComponent<TimelineSequence>();
        intro.SetActive(true);

        GameObject attribution = new GameObject("Attribution");
        attribution.AddComponent<InitialiseAdjust>();
        attribution.AddComponent<InitialiseAdX>();
        attribution.AddComponent<InitialiseChartBoost>();
        attribution.AddComponent<FyberManager>();

        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.localPosition = new Vector3(0, 1, -10);

        GameObject world = new GameObject("World");
        GameObject ground = new GameObject("Ground");
        ground.transform.parent = world.transform;
        ground.AddComponent<MeshFilter>().mesh.bounds = new Bounds(Vector3.zero, new Vector3(10, 0.1f, 10));
        ground.AddComponent<MeshRenderer>();

        GameObject player = new GameObject("Player");
        player.transform.parent = world.transform;
        player.transform.localPosition = new Vector3(1, 0, 2);
        player.transform.localRotation = Quaternion.Euler(0, 90, 0);
        GameObject sword = new GameObject("Sword");
        sword.transform.parent = player.transform;
        sword.SetActive(false);

        new GameObject("RemoteBrain").AddComponent<RemoteBrainBehaviour>();
        new GameObject("Debug Console").AddComponent<DebugConsole>();

        GameObject facebook = new GameObject("Facebook Login Button");
        facebook.AddComponent<FacebookLogin>();
        facebook.AddComponent<FacebookLoginReward>();

        BuildLadderScreens();
        BuildWarriorCollection((WarriorSets)Resources.Load("WarriorSets", typeof(WarriorSets))).SetActive(true);
        BuildFight();
        BuildFrontEnd();
        // the map is shown once the game's start has loaded the save game (Main)
        BuildMapScreen().gameObject.SetActive(false);
        BuildTreasureBox();

        // the leaderboard screen, as the front end shows it
        UnityEngine.Object.Instantiate(Resources.Load("Prefabs/LeaderboardScreen", typeof(GameObject)));

        // the player opens the shop's special offers
        PrefabSingleton<ShopPrefab>.Instance.ShowShop();
        SceneSingleton<WarriorsIAP>.Instance.TabSelected(true);
    }

    /// <summary>
    /// The multiplayer ladder's screens: the ladder of three rungs, and the opponent choice screen
    /// (shown only once a ladder is under way) with its template opponent and three slots.
    /// </summary>
    static void BuildLadderScreens()
    {
        GameObject ladder = new GameObject("Multiplayer Ladder");
        ladder.SetActive(false);
        ladder.AddComponent<MultiplayerLadderUI>()._LostTimeline = ladder.AddComponent<Timeline>();
        for (int i = 0; i < 3; i++)
        {
            MultiplayerLadderUIItem rung = Child(ladder, "Rung " + i).AddComponent<MultiplayerLadderUIItem>();
            rung._LadderIndex = i;
            rung._BattlePoints = rung.gameObject.AddComponent<UILabel>();
            rung._WonTimeline = rung.gameObject.AddComponent<Timeline>();
            rung._LostTimeline = rung.gameObject.AddComponent<Timeline>();
            rung._UpNextTimeline = rung.gameObject.AddComponent<Timeline>();
        }
        ladder.SetActive(true);

        GameObject screen = new GameObject("Ladder Opponents");
        screen.SetActive(false);
        MultiplayerLadderOpponentScreen opponents = screen.AddComponent<MultiplayerLadderOpponentScreen>();
        opponents._FightButton = Child(screen, "Fight").AddComponent<NGUIButton>();
        MultiplayerLadderOpponentItem template = Child(screen, "Opponent").AddComponent<MultiplayerLadderOpponentItem>();
        template._UsedTimeline = template.gameObject.AddComponent<Timeline>();
        template._NotUsedTimeline = template.gameObject.AddComponent<Timeline>();
        template._SelectedTimeline = template.gameObject.AddComponent<Timeline>();
        GameObject choose = Child(template.gameObject, "Choose");
        choose.AddComponent<NGUIButton>();
        choose.AddComponent<UILabel>();
        OpponentStat(template.gameObject, "Name", SetLabelForMultiplayerOpponentStat.Stat.NAME);
        OpponentStat(template.gameObject, "Strength", SetLabelForMultiplayerOpponentStat.Stat.FIGHT_STRENGTH);
        for (int i = 0; i < 3; i++)
            Child(screen, "Slot " + i).AddComponent<MultiplayerLadderOpponentPlaceholder>();
    }

    /// <summary>
    /// The front end's screen controller, as the front end holds it: the screens it moves between
    /// (gacha, Facebook login, the ladder's versus screen) below it, and the opponent warrior that
    /// the versus screen shows.
    /// </summary>
    static void BuildFrontEnd()
    {
        GameObject frontEnd = new GameObject("Front End");
        FrontendScreenController controller = frontEnd.AddComponent<FrontendScreenController>();
        controller._OpponentWarrior = new GameObject("Opponent Warrior");
        controller._OpponentWarrior.SetActive(false);
        Child(frontEnd, "Gacha").SetActive(false);
        Child(frontEnd, "FacebookLogin").SetActive(false);
        GameObject versus = Child(frontEnd, "VS");
        versus.SetActive(false);
        versus.AddComponent<MultiplayerLadderVSScreen>();
    }

    /// <summary>
    /// A fight, as the fight scene holds it: the player's default warrior against two opponents,
    /// the second with the poison special, the battle with its opponent turn and announcements, and
    /// the arena's dressing for the fight's location type; its battle events start it.
    /// </summary>
    public static BattleController BuildFight()
    {
        FightInfo.Default();
        FightInfo.YourWarriors.Add(new CollectibleWarrior { _StatsId = "DefaultCollectibleWarrior" });
        SpecialSettings poison = (SpecialSettings)Resources.Load("Specials/PoisonSpecial", typeof(SpecialSettings));
        WarriorVisuals visuals = (WarriorVisuals)Resources.Load("Warriors/DefaultWarriorVisuals", typeof(WarriorVisuals));
        FightInfo.OpponentWarriors.Add(new OpponentWarrior { _Visuals = visuals, _OpponentFightSettings = new OpponentFightSettings { _NumHearts = 5, _StrikeStrength = 4, _Special = ScriptableObject.CreateInstance<NoSpecialSettings>() } });
        FightInfo.OpponentWarriors.Add(new OpponentWarrior { _Visuals = visuals, _OpponentFightSettings = new OpponentFightSettings { _NumHearts = 6, _StrikeStrength = 2, _Special = poison } });

        GameObject battle = new GameObject("Battle");
        battle.SetActive(false);
        BattleController controller = battle.AddComponent<BattleController>();
        OpponentAttackMechanic turn = Child(battle, "OpponentAttack").AddComponent<OpponentAttackMechanic>();
        turn._Settings = new OpponentAttackMechanic.Settings();
        turn._Timelines = new OpponentAttackMechanic.Timelines { _StartTimeline = turn.gameObject.AddComponent<Timeline>() };
        turn._OpponentMana = new OpponentAttackMechanic.OpponentMana { _ManaChunkSpawnRate = 1.5f, _PowerSegements = Child(turn.gameObject, "Power Segments").AddComponent<PowerSegments>() };
        SpecialAnnouncement announcer = Child(battle, "Special Announcement").AddComponent<SpecialAnnouncement>();
        announcer._Text = announcer.gameObject.AddComponent<UILabel>();
        announcer._ShowAnnouncementTimeline = announcer.gameObject.AddComponent<Timeline>();
        // boss fights dress the arena with their own prefab
        Child(battle, "Location Dressing").AddComponent<LoadPrefabBasedOnLocationType>()._PrefabPath = new[] { "", "Prefabs/BossFightDressing" };
        battle.SetActive(true);
        // the fight scene's battle events start the fight
        BattleEvents start = Child(battle, "Start Battle").AddComponent<BattleEvents>();
        start._StartBattle = true;
        start.Trigger();
        return controller;
    }

    /// <summary>
    /// The warrior collection screen, as its scene holds it: the collection's size, the warrior
    /// book of these sets (a page a set in a scrolling panel, each with its cards) with its scroll
    /// bar, and the warrior detail card. It is returned inactive.
    /// </summary>
    public static GameObject BuildWarriorCollection(WarriorSets sets)
    {
        GameObject screen = new GameObject("Warrior Collection");
        screen.SetActive(false);
        screen.AddComponent<WarriorCollectionScreen>();
        Child(screen, "Collection Size").AddComponent<UILabel>().gameObject.AddComponent<WarriorBookDisplayItem>();
        GameObject book = Child(screen, "Warrior Book");
        book.AddComponent<UIPanel>().InternalClipRange = new Vector4(150, 0, 300, 300);
        UIDraggablePanel drag = book.AddComponent<UIDraggablePanel>();
        GameObject grid = Child(book, "Grid");
        WarriorBookWidget widget = grid.AddComponent<WarriorBookWidget>();
        widget.cellWidth = 300;
        widget._DraggablePanel = drag;
        widget._WarriorSets = sets;
        widget._CenterOnChild = grid.AddComponent<UICenterOnChild>();
        widget._GridItemTemplate = Child(grid, "Set Entry");
        WarriorBookEntry entry = widget._GridItemTemplate.AddComponent<WarriorBookEntry>();
        entry._Title = Child(entry.gameObject, "Title").AddComponent<UILabel>();
        entry._Description = Child(entry.gameObject, "Description").AddComponent<UILabel>();
        entry._Grid = Child(entry.gameObject, "Cards").AddComponent<UIGrid>();
        entry._WarriorRevealTimeline = entry.gameObject.AddComponent<Timeline>();
        // the revealed warrior's picture, which the reveal's effect moves onto the card
        GameObject reveal = Child(entry.gameObject, "Warrior Reveal");
        entry._ReferenceKeyFrameEffect = reveal.AddComponent<TL_KeyframeEffect>();
        entry._WarriorRevealTexture = reveal.AddComponent<UITexture>();
        entry._EmptyTemplate = Child(entry.gameObject, "Empty").AddComponent<WarriorBookEmptyTemplate>();
        WarriorCard card = Child(entry.gameObject, "Card").AddComponent<WarriorCard>();
        card._WarriorButton = Child(card.gameObject, "Button").AddComponent<NGUIButton>();
        Child(card._WarriorButton.gameObject, "Picture").AddComponent<UITexture>();
        card.gameObject.SetActive(false);
        entry._WarriorCardTemplate = card;

        WarriorBookScrollbar scrollbar = Child(book, "Scroll Bar").AddComponent<WarriorBookScrollbar>();
        widget._BookScrollBar = scrollbar;
        scrollbar._WarriorSets = sets;
        scrollbar._DragPanel = drag;
        scrollbar._ScrollBar = scrollbar.gameObject.AddComponent<UIScrollBar>();
        scrollbar._ScrollBar.background = Child(scrollbar.gameObject, "Background").AddComponent<UISprite>();
        scrollbar._PipTemplate = Child(scrollbar.gameObject, "Pip");
        WarriorBookScrollPip pip = scrollbar._PipTemplate.AddComponent<WarriorBookScrollPip>();
        pip._Collected = scrollbar._PipTemplate.AddComponent<Timeline>();
        pip._NotCollected = scrollbar._PipTemplate.AddComponent<Timeline>();
        pip._NewWarrior = scrollbar._PipTemplate.AddComponent<Timeline>();
        WarriorDetailCard detail = Child(screen, "Warrior Detail").AddComponent<WarriorDetailCard>();
        detail._Name = detail.gameObject.AddComponent<UILabel>();
        return screen;
    }

    /// <summary>
    /// The world map screen, as the front end holds it: the first map's locations (two story
    /// matches, a boss, a gate, the daily reward, events, gacha and gifting), each with the side
    /// bar it opens, the navbar button that starts fights, the story book, and the receivers that
    /// centre the map and close it.
    /// </summary>
    public static MapScreen BuildMapScreen()
    {
        GameObject screen = new GameObject("Map Screen");
        screen.SetActive(false);
        MapScreen mapScreen = screen.AddComponent<MapScreen>();
        Child(screen, "Navbar Button").AddComponent<NGUIButton>().gameObject.AddComponent<MapNavbarButton>();
        Timeline chapter = Child(Child(screen, "Story Book").AddComponent<StoryBookController>().gameObject, "Gate").AddComponent<Timeline>();
        chapter.gameObject.SetActive(false);

        GameObject worldMap = Child(screen, "World Map");
        GameObject map = Child(worldMap, "Map 0");
        map.AddComponent<Map>();
        worldMap.AddComponent<WorldMapScreen>()._Map = map.transform;

        StoryMapLocationSideBar storyBar = SideBar<StoryMapLocationSideBar>(screen, "Story Side Bar");
        Location<StoryMapLocation>(map, "Story 0", storyBar)._MatchIndex = 0;
        Location<StoryMapLocation>(map, "Story 1", storyBar)._MatchIndex = 1;
        BossMapLocation boss = Location<BossMapLocation>(map, "Boss", SideBar<BossMapLocationSideBar>(screen, "Boss Side Bar"));
        boss._MatchIndex = 2;
        boss.gameObject.AddComponent<ChangeCollectibleBasedOnBucket>()._Bucket = 1;

        GateMapLocationSideBar gateBar = SideBar<GateMapLocationSideBar>(screen, "Gate Side Bar");
        gateBar._Title = Child(gateBar.gameObject, "Title").AddComponent<UILabel>();
        gateBar._Description = Child(gateBar.gameObject, "Description").AddComponent<UILabel>();
        gateBar._UnlockButton = Child(gateBar.gameObject, "Unlock").AddComponent<NGUIButton>();
        gateBar._Reward = Child(gateBar.gameObject, "Reward").AddComponent<GateReward>();
        gateBar._Reward._Amount = gateBar._Reward.gameObject.AddComponent<UILabel>();
        gateBar._Reward._ResetTimeline = gateBar._Reward.gameObject.AddComponent<Timeline>();
        gateBar._Reward._IconTimeline = Child(gateBar._Reward.gameObject, "Icon").AddComponent<Timeline>();
        Location<GateMapLocation>(map, "Gate", gateBar)._GateNodeData = (GateQuestNodeData)Resources.Load("Gates/Gate1", typeof(GateQuestNodeData));

        DailyRewardMapLocationSideBar dailyBar = SideBar<DailyRewardMapLocationSideBar>(screen, "Daily Reward Side Bar");
        dailyBar._DailyRewardData = (DailyRewardMapLocationData)Resources.Load("DailyRewardMapLocationData", typeof(DailyRewardMapLocationData));
        dailyBar._RandomLocation = true;
        Location<DailyRewardMapLocation>(map, "Daily Reward", dailyBar);
        EventsMapLocationSideBar eventsBar = SideBar<EventsMapLocationSideBar>(screen, "Events Side Bar");
        eventsBar._CloseButton = Child(eventsBar.gameObject, "Close").AddComponent<NGUIButton>();
        Location<EventsMapLocation>(map, "Events", eventsBar);
        Location<GachaMapLocation>(map, "Gacha", null);
        GiftingMapLocationSideBar giftingBar = SideBar<GiftingMapLocationSideBar>(screen, "Gifting Side Bar");
        giftingBar._CloseButton = Child(giftingBar.gameObject, "Close").AddComponent<NGUIButton>();
        Location<GiftingMapLocation>(map, "Gifting", giftingBar);
        for (int i = 0; i < map.transform.childCount; i++)
            map.transform.GetChild(i).localPosition = new Vector3(100 * i, 50 * (i % 2), 0);

        CenterWorldMap centre = Child(screen, "Centre On Gate").AddComponent<CenterWorldMap>();
        centre._Target = map.transform.Find("Gate");
        centre._AnimationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        Child(screen, "Close").AddComponent<CloseMapScreen>();
        screen.SetActive(true);
        return mapScreen;
    }

    /// <summary>
    /// The treasure box: its daily rewards tab (the rewards widget, a scrolling row of the daily
    /// rewards with the next one highlighted, and the claim button) and its messages tab.
    /// </summary>
    public static TreasureBox BuildTreasureBox()
    {
        GameObject box = new GameObject("Treasure Box");
        box.SetActive(false);
        TreasureBox treasure = box.AddComponent<TreasureBox>();
        treasure._DailyRewardButton = Child(box, "Daily Tab").AddComponent<NGUIButton>();
        treasure._MessagesButton = Child(box, "Messages Tab").AddComponent<NGUIButton>();
        treasure._DailyFolder = Child(box, "Daily").AddComponent<UIFolder>();
        treasure._MessagesFolder = Child(box, "Messages").AddComponent<UIFolder>();
        treasure._ClaimRewardButton = Child(treasure._DailyFolder.gameObject, "Claim").AddComponent<NGUIButton>();
        GameObject panel = Child(treasure._DailyFolder.gameObject, "Rewards");
        panel.AddComponent<UIPanel>().InternalClipRange = new Vector4(150, 0, 300, 100);
        GameObject grid = Child(panel, "Grid");
        grid.SetActive(false);
        RewardsWidget rewards = grid.AddComponent<RewardsWidget>();
        rewards._DraggablePanel = panel.AddComponent<UIDraggablePanel>();
        rewards._HighlightFolder = Child(panel, "Highlight").AddComponent<UIFolder>();
        rewards._GridItemTemplate = Child(grid, "Reward");
        rewards._GridItemTemplate.transform.localScale = new Vector3(90, 90, 1);
        RewardsEntry entry = rewards._GridItemTemplate.AddComponent<RewardsEntry>();
        entry._Day = Child(entry.gameObject, "Day").AddComponent<UILabel>();
        entry._Reward = Child(entry.gameObject, "Prize").AddComponent<UILabel>();
        entry._Claimed = Child(entry.gameObject, "Claimed");
        entry._ClaimRewardTimeline = entry.gameObject.AddComponent<Timeline>();
        rewards._ItemPadding = 10;
        grid.SetActive(true);
        treasure._RewardsWidget = rewards;
        box.SetActive(true);
        return treasure;
    }

    /// <summary>A map location with its button, the side bar it opens and a timeline for each state.</summary>
    static T Location<T>(GameObject map, string name, MapLocationSideBar sideBar) where T : MapLocation
    {
        GameObject location = Child(map, name);
        Child(location, "Button").AddComponent<NGUIButton>();
        T mapLocation = location.AddComponent<T>();
        mapLocation._EnvironmentName = "Coastal_Skullbase";
        mapLocation._SideBar = sideBar;
        mapLocation._StateTimelines = new Timeline[5];
        for (int i = 0; i < 5; i++)
            mapLocation._StateTimelines[i] = Child(location, ((MapLocation.State)i).ToString()).AddComponent<Timeline>();
        return mapLocation;
    }

    /// <summary>A side bar, hidden until a location opens it.</summary>
    static T SideBar<T>(GameObject screen, string name) where T : MapLocationSideBar
    {
        GameObject bar = Child(screen, name);
        bar.SetActive(false);
        return bar.AddComponent<T>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static void OpponentStat(GameObject parent, string name, SetLabelForMultiplayerOpponentStat.Stat stat)
    {
        GameObject label = Child(parent, name);
        label.AddComponent<UILabel>().text = name + ": ###";
        label.AddComponent<SetLabelForMultiplayerOpponentStat>()._Stat = stat;
    }

    /// <summary>A label whose text is set before its behaviour wakes, as a scene's saved text is.</summary>
    static void Label<T>(string name, string text) where T : MonoBehaviour
    {
        GameObject label = new GameObject(name);
        label.SetActive(false);
        label.AddComponent<UILabel>().text = text;
        label.AddComponent<T>();
        label.SetActive(true);
    }

    public static void Main()
    {
        using GameServerStandIn server = new GameServerStandIn(GameConfig.GameServerURL);
        BuildScene();
        StartupFlow startup = (StartupFlow)UnityEngine.Object.FindObjectOfType(typeof(StartupFlow));
        while (!startup.Complete && !startup.Failed)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep(16);
        }
        MapScreen.Instance.gameObject.SetActive(true);
        bool stopped = false;
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped = true; };
        while (!stopped)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep(16);
        }
    }
}
