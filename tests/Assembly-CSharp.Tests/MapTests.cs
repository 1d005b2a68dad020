/*
 * Tests the map screen, its gates, daily rewards and loot, and the receivers placed on the map,
 * all inside the running example scene. Most tests start from OpenMap, which waits for input,
 * clears saved map progress and draws the map between frames. At finds a location by name, and
 * Press clicks that location's button. Progress, stats and the current fight live in singletons
 * such as MapSaveGame, PlayerStats and FightInfo, which the tests share, so tests reset or restore
 * what they depend on. Location states follow a save change only after RefreshMap, or after the
 * screen is activated again, so the order of calls within a test matters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using State = MapLocation.State;

namespace Tests
{
    public class MapTests
    {
        /// <summary>The example's map screen, open, with no progress saved.</summary>
        static MapScreen OpenMap()
        {
            // The value is thrown away; only the access matters, and every test that needs the
            // scene starts with it.
            _ = Scene.Server;
            // The result is ignored, so if input is still disabled when the limit of 100 runs out,
            // OpenMap carries on instead of failing.
            Scene.RunUntil(() => !UICamera.disableAllInput, 100);
            // Clearing map progress is what lets the tests assume Story 0 is unlocked and
            // everything after it is locked.
            MapSaveGame.Instance.ResetGameData();
            MapScreen screen = MapScreen.Instance;
            // a frame first, so that the one after the map is drawn carries none of the time before it
            PlayerLoop.RunFrame();
            // The screen is activated and then refreshed, so the locations read the freshly reset
            // save before the next frame draws them.
            screen.gameObject.SetActive(true);
            screen.RefreshMap();
            PlayerLoop.RunFrame();
            return screen;
        }

        /// <summary>
        /// Inactive children are searched too (the true argument). First throws if no location of
        /// that type has the name, and it returns the earliest match if names repeat.
        /// </summary>
        static T At<T>(string name) where T : MapLocation
        {
            return MapScreen.Instance.GetComponentsInChildren<T>(true).First(location => location.name == name);
        }

        static void Press(Component button)
        {
            // SendMessage calls OnClick right away, so a test can assert the click's effects on
            // the next line without running a frame.
            button.GetComponentInChildren<NGUIButton>().gameObject.SendMessage("OnClick");
        }

        static NGUIButton Navbar
        {
            // A test checks this button's triggerEnabled to see whether a fight can be started,
            // and clicks it to load the fight's level.
            get { return SceneSingleton<MapNavbarButton>.Instance.GetComponent<NGUIButton>(); }
        }

        [Fact]
        public void LocationsShowTheirStateOpenTheirSideBarAndTheNavbarStartsTheirFight()
        {
            MapScreen screen = OpenMap();
            StoryMapLocation first = At<StoryMapLocation>("Story 0"), second = At<StoryMapLocation>("Story 1");
            // With no saved progress, only the first story match is open.
            Assert.Equal((State.UNLOCKED, State.LOCKED), (first.CurrentState, second.CurrentState));
            // The timelines array is indexed by the State value, so this is the animation for the
            // unlocked state.
            Assert.True(first._StateTimelines[(int)State.UNLOCKED].isPlaying);

            // Completing map 0, match 0 changes nothing on screen until RefreshMap reads the save
            // again.
            MapSaveGame.Instance.CompleteStoryMatch(0, 0);
            screen.RefreshMap();
            Assert.Equal((State.COMPLETE, State.UNLOCKED), (first.CurrentState, second.CurrentState));

            // Pressing a location both opens its side bar and fills FightInfo with map 0, match 1
            // and the Story type, which the navbar then uses to pick the level.
            Press(second);
            Assert.True(second._SideBar.gameObject.activeSelf);
            Assert.Equal((0, 1, MapLocation.LocationType.Story), (FightInfo.MapIndex, FightInfo.MatchIndex, FightInfo.LocationType));
            Navbar.gameObject.SendMessage("OnClick");
            Assert.Equal("Coastal_Skullbase", Application.loadedLevelName);

            // the boss is a locked story match of its own type: its side bar replaces the story one and no fight starts
            BossMapLocation boss = At<BossMapLocation>("Boss");
            Press(boss);
            // The boss press still sets FightInfo's location type even though the boss stays
            // locked.
            Assert.Equal((State.LOCKED, MapLocation.LocationType.Boss), (boss.CurrentState, FightInfo.LocationType));
            Assert.False(second._SideBar.gameObject.activeSelf);
            Assert.True(boss._SideBar.gameObject.activeSelf);
            // A locked location leaves the navbar unable to start a fight.
            Assert.False(Navbar.Trigger.triggerEnabled);

            // gacha moves to the gacha screen; events and gifting are always unlocked, and their close button closes the map
            Press(At<GachaMapLocation>("Gacha"));
            Assert.Equal("Gacha", SceneSingleton<FrontendScreenController>.Instance.CurrentScreen);
            Assert.True(Scene.Find("Front End").transform.Find("Gacha").gameObject.activeSelf);
            // Both locations go through the same checks: unlocked on a fresh save, FightInfo set
            // from the location's own type, and their side bar's Close button shuts the map.
            foreach (MapLocation location in new MapLocation[] { At<EventsMapLocation>("Events"), At<GiftingMapLocation>("Gifting") })
            {
                Assert.Equal(State.UNLOCKED, location.CurrentState);
                Press(location);
                Assert.Equal(location.GetLocationType(), FightInfo.LocationType);
                location._SideBar.transform.Find("Close").gameObject.SendMessage("OnClick");
                Assert.False(screen.gameObject.activeSelf);
                // The map is reopened so the next location can be pressed, and so the screen ends
                // the test open.
                screen.gameObject.SetActive(true);
            }
        }

        [Fact]
        public void AGateOpensWhenAConditionIsMetAfterItsParentAndAwardsItsGemOnOK()
        {
            MapScreen screen = OpenMap();
            GateMapLocation gate = At<GateMapLocation>("Gate");
            GateMapLocationSideBar bar = (GateMapLocationSideBar)gate._SideBar;
            // On a fresh save the gate is locked.
            Assert.Equal(State.LOCKED, gate.CurrentState);
            PlayerLoop.RunFrame();
            // The disabled trigger is asserted only after the extra frame above.
            Assert.False(gate.GetComponentInChildren<NGUIButton>().Trigger.triggerEnabled);

            // Completing match 1 of map 0 is what unlocks the gate here.
            MapSaveGame.Instance.CompleteStoryMatch(0, 1);
            screen.RefreshMap();
            // JUST_UNLOCKED lasts a single refresh; the next RefreshMap settles it to UNLOCKED.
            Assert.Equal(State.JUST_UNLOCKED, gate.CurrentState);
            screen.RefreshMap();
            Assert.Equal(State.UNLOCKED, gate.CurrentState);
            // as on a newly loaded map, whose button the locked gate has not yet disabled
            gate.GetComponentInChildren<NGUIButton>().Trigger.triggerEnabled = true;

            // the first press plays the gate's chapter, which then opens the side bar
            StoryBookController.Instance.transform.Find("Gate").GetComponent<Timeline>().length = 0.01f;
            Press(gate);
            Assert.True(StoryBookController.Instance.transform.Find("Gate").gameObject.activeSelf);
            Assert.True(Scene.RunUntil(() => bar.gameObject.activeSelf));
            // The side bar shows the gate's title and a reward of one, with its icon timeline at
            // time 1.
            Assert.Equal(("The veterans' gate", "1", 1f), (bar._Title.text, bar._Reward._Amount.text, bar._Reward._IconTimeline.time));

            // neither condition is met: too few warriors, and player level 1 is below the level needed less one
            GateData.GateCondition army = GateData.Instance._GateConditions[1];
            // Needing one warrior more than the player owns makes the army condition fail whatever
            // the collection holds.
            army._NumberOfWarriorsNeeded = WarriorCollectionSaveGame.Instance.GetWarriors().Count + 1;
            SaveGameData saved = new SaveGameData();
            PlayerStats.Instance.SaveGameData(saved);
            // The level is changed through the object that SaveGameData filled in, and the next
            // press sees the new level, as the unlock button's state shows.
            saved.playerStats._PlayerLevel = 1;
            // Each press fills the side bar again, so the unlock button follows the level set just
            // before it.
            Press(gate);
            Assert.False(bar._UnlockButton.gameObject.activeSelf);
            // With level 2 the level condition is met, so one met condition is enough to show the
            // unlock button.
            saved.playerStats._PlayerLevel = 2;
            Press(gate);
            Assert.True(bar._UnlockButton.gameObject.activeSelf);

            int gems = PlayerStats.Instance.Gems;
            bar._UnlockButton.gameObject.SendMessage("OnClick");
            // Unlocking moves the gate to JUST_COMPLETE at once and records story match 10 of map
            // 0 as shown complete.
            Assert.Equal(State.JUST_COMPLETE, gate.CurrentState);
            Assert.True(MapSaveGame.Instance.IsStoryMatchShownAsComplete(0, 10));
            Assert.False(bar.gameObject.activeSelf);
            UIPopup popup = PrefabSingleton<UIPopup>.Instance;
            Assert.Equal("The gate is open. Have a gem!", popup._Message.text);
            // The gem is not given when the gate opens; it is given only when the popup's OK is
            // clicked, as the next two lines show.
            Assert.Equal(gems, PlayerStats.Instance.Gems);
            popup._OKButton.gameObject.SendMessage("OnClick");
            Assert.Equal(gems + 1, PlayerStats.Instance.Gems);
            // Like JUST_UNLOCKED, JUST_COMPLETE gives way to COMPLETE on the following refresh.
            screen.RefreshMap();
            Assert.Equal(State.COMPLETE, gate.CurrentState);
        }

        [Fact]
        public void GateConditionsCountWarriorsAndLevelsAndAGoldGateTakesItsGold()
        {
            _ = Scene.Server;
            GateData.GateCondition[] conditions = GateData.Instance._GateConditions;
            SaveGameData saved = new SaveGameData();
            PlayerStats.Instance.SaveGameData(saved);
            // Level 1 is set through the saved stats object, as in the gate test, before any
            // condition is read.
            saved.playerStats._PlayerLevel = 1;
            Assert.False(conditions[2].ConditionMet);
            // A Social condition with its other fields left at their defaults is not met.
            Assert.False(new GateData.GateCondition { _Type = GateData.GateCondition.Type.Social }.ConditionMet);
            // An XP level condition of 1 is met exactly when the warrior collection is not empty.
            Assert.Equal(WarriorCollectionSaveGame.Instance.GetWarriors().Any(), new GateData.GateCondition { _Type = GateData.GateCondition.Type.XPLevel, _XPLevelNeeded = 1 }.ConditionMet);

            GateQuestNodeData toll = ScriptableObject.CreateInstance<GateQuestNodeData>();
            // _Conditions holds indexes into GateData's condition list, and the node passes if any
            // one of them is met.
            toll._Conditions = new[] { 2 };
            Assert.False(toll.AnyConditionMet());
            toll._Conditions = new[] { 2, 0 };
            // Condition 0 is met here, so the player holds at least the 100-coin toll at this
            // point.
            Assert.True(toll.AnyConditionMet());
            // the toll is 100: with 40 coins the gold condition isn't met and nothing is taken
            toll._Conditions = new[] { 0 };
            // Adding the difference sets the coins to exactly 40; for example, a player with 250
            // coins gets -210.
            PlayerStats.Instance.AddCoins(40 - PlayerStats.Instance.Coins, "test", "");
            Assert.False(toll.AnyConditionMet());
            // CompleteCriteria with the gold condition unmet leaves the 40 coins alone.
            toll.CompleteCriteria();
            Assert.Equal(40, PlayerStats.Instance.Coins);
            PlayerStats.Instance.AddCoins(100, "test", "");
            Assert.True(toll.AnyConditionMet());
            // With 140 coins the toll is met, and completing takes the 100, which leaves 40.
            toll.CompleteCriteria();
            Assert.Equal(40, PlayerStats.Instance.Coins);
        }

        [Fact]
        public void TheMapShowsTheSavedProgressWhenShownAndAnOpenedGateCompletesNoStoryMatch()
        {
            MapScreen screen = OpenMap();
            // Match 10 of map 0 is the one the gate's unlock records as complete.
            foreach (int id in new[] { 0, 1, 10 })
                MapSaveGame.Instance.CompleteStoryMatch(0, id);
            SaveGame.Instance.SaveAllGameData(true, false, false);
            MapSaveGame.Instance.ResetGameData();
            // The data is saved, wiped from memory and loaded again, so the states below come only
            // from what was saved.
            SaveGame.Instance.LoadAllGameData();
            // Toggling the screen off and on, with no RefreshMap call, is enough for the locations
            // to show the loaded progress.
            screen.gameObject.SetActive(false);
            screen.gameObject.SetActive(true);
            Assert.Equal((State.COMPLETE, State.COMPLETE, State.UNLOCKED, State.JUST_COMPLETE),
                (At<StoryMapLocation>("Story 0").CurrentState, At<StoryMapLocation>("Story 1").CurrentState, At<BossMapLocation>("Boss").CurrentState, At<GateMapLocation>("Gate").CurrentState));
        }

        [Fact]
        public void TheDailyRewardSideBarSetsUpTodaysMatchOnAMapUnlockedAndStartsIt()
        {
            OpenMap();
            DailyRewardMapLocation daily = At<DailyRewardMapLocation>("Daily Reward");
            // VerifiedDayOfWeek is the index into the week's match lists, and the test takes that
            // day's first match.
            DailyRewardMapLocationData.MatchData match = ((DailyRewardMapLocationSideBar)daily._SideBar)._DailyRewardData._DailyMatches[(int)DateTimeHelpers.VerifiedDayOfWeek]._MatchesForTheDay[0];
            // Setting up the daily fight must leave Unity's global random seed as it was.
            int seed = Random.seed;
            Press(daily);
            Assert.Equal(seed, Random.seed);
            Assert.Equal((0, match._CoinsForWin, 1), (FightInfo.MapIndex, FightInfo.CoinsForWin, FightInfo.OpponentWarriors.Count));
            // A difficulty of 0 would only test the lower ends of both ranges, so the data must
            // give a nonzero one.
            Assert.NotEqual(0f, match._Difficulty);
            // Strike strength is the sum of two lerps on the difficulty, checked to 3 decimal
            // places; for example, a difficulty of 0.5 gives 4 + 2 = 6.
            Assert.Equal(Mathf.Lerp(2, 6, match._Difficulty) + Mathf.Lerp(1, 3, match._Difficulty), FightInfo.OpponentWarriors[0]._OpponentFightSettings._StrikeStrength, 3);
            // The environment is one of the world's list, and the navbar then loads the level
            // named after it.
            Assert.Contains(FightInfo.Environment, World.Instance._Environments);
            Assert.True(Navbar.Trigger.triggerEnabled);
            Navbar.gameObject.SendMessage("OnClick");
            Assert.Equal(FightInfo.Environment, Application.loadedLevelName);
        }

        [Fact]
        public void TheTreasureBoxChecksTheServersClockThenGivesTheDaysRewardOnce()
        {
            _ = Scene.Server;
            Scene.RunUntil(() => !UICamera.disableAllInput, 100);
            TreasureBox box = Scene.Find("Treasure Box").GetComponent<TreasureBox>();
            // Index 0 with a last claim at DateTime.MinValue makes the first day's reward due.
            PlayerStats.Instance.DailyRewardIndex = 0;
            PlayerStats.Instance.LastDailyRewardClaimed = System.DateTime.MinValue;
            box._DailyRewardButton.gameObject.SendMessage("OnClick");
            PlayerLoop.RunFrame();
            Assert.True(box._ClaimRewardButton.gameObject.activeSelf);
            RewardsEntry[] entries = box._RewardsWidget.GetComponentsInChildren<RewardsEntry>();
            // The first entry shows day 1 with a reward of 100 coins, which is the amount the
            // claim below adds.
            Assert.Equal(("Day 1", "100 coins"), (entries[0]._Day.text, entries[0]._Reward.text));

            // a device clock too far from the server's refuses the claim
            float acceptable = World.Instance._AcceptableServerTimeDifference;
            // A limit of -1 is exceeded by any time difference, so the claim is refused whatever
            // the clocks say.
            World.Instance._AcceptableServerTimeDifference = -1;
            box._ClaimRewardButton.gameObject.SendMessage("OnClick");
            // The time check runs while input is disabled, so waiting for input to come back means
            // the check has finished.
            Assert.True(Scene.RunUntil(() => !UICamera.disableAllInput));
            Assert.Equal("Your device's date and time do not match the server's.", PrefabSingleton<UIPopup>.Instance._Message.text);
            // The limit is put back so the next claim, and later tests, use the world's own value.
            World.Instance._AcceptableServerTimeDifference = acceptable;

            int coins = PlayerStats.Instance.Coins;
            box._ClaimRewardButton.gameObject.SendMessage("OnClick");
            // The wait also needs the reward index to reach 1, because the claim completes after
            // input is enabled.
            Assert.True(Scene.RunUntil(() => !UICamera.disableAllInput && PlayerStats.Instance.DailyRewardIndex == 1));
            Assert.Equal(coins + 100, PlayerStats.Instance.Coins);
            // Once claimed, the reward cannot be claimed again.
            Assert.False(DailyRewards.Instance.CanClaimReward());
            Assert.True(entries[0]._ClaimRewardTimeline.isPlaying);
            // The claim button disappears only after one more frame.
            PlayerLoop.RunFrame();
            Assert.False(box._ClaimRewardButton.gameObject.activeSelf);
        }

        [Fact]
        public void TheLastDailyRewardStartsTheTurnAgainAndConsumablesComeFromTheServersPrizes()
        {
            _ = Scene.Server;
            PlayerStats.Instance.DailyRewardIndex = DailyRewards.Instance._Rewards.Length - 1;
            PlayerStats.Instance.LastDailyRewardClaimed = System.DateTime.MinValue;
            // Claiming the last reward wraps the index back to 0 and clears the first reward's
            // claimed mark, so the cycle starts over.
            DailyRewards.Instance.ClaimReward();
            Assert.Equal(0, PlayerStats.Instance.DailyRewardIndex);
            Assert.False(DailyRewards.Instance.HasRewardBeenClaimed(0));

            // Counts are given as long values, the type the JSON parsing produces for whole
            // numbers.
            ServerReward strikes = ServerReward.FromJson(new Dictionary<string, object> { { "PerfectStrike", 2L } });
            ServerReward mana = ServerReward.FromJson(new Dictionary<string, object> { { "ManaChunk", 1L } });
            Assert.Equal((RewardType.Consumable, ConsumableTypeEnum.PerfectStrike), (strikes.Type, ((ConsumableReward)strikes).ConsumableType));
            // RewardMessage and ShortRewardMessage are both worded from the count and the kind of
            // consumable.
            Assert.Equal(("You won 2 perfect strikes", "You won 1 mana potion"), (strikes.RewardMessage, mana.ShortRewardMessage));
            SaveGameData saved = new SaveGameData();
            ConsumablesSaveGame.Instance.SaveGameData(saved);
            // GetValueOrDefault gives 0 when the player holds no perfect strikes yet.
            int held = saved.consumables._Counts.GetValueOrDefault(ConsumableTypeEnum.PerfectStrike);
            strikes.ApplyToSaveGame("receipt");
            // The same snapshot shows two more strikes, so ApplyToSaveGame updates the dictionary
            // that the snapshot holds.
            Assert.Equal(held + 2, saved.consumables._Counts[ConsumableTypeEnum.PerfectStrike]);
        }

        [Fact]
        public void LootShowsItsKindAndCollectingItAddsToTheFight()
        {
            _ = Scene.Server;
            // Fight totals start at zero so the coin and loot counts below are exact.
            FightStats.Reset();
            CoinLootItem coin = new GameObject("Coin").AddComponent<CoinLootItem>();
            GameObject[] models = Enumerable.Range(0, 4).Select(i => new GameObject("Gold " + i)).ToArray();
            (coin._GoldType1, coin._GoldType2, coin._GoldType3, coin._GoldType4) = (models[0], models[1], models[2], models[3]);
            coin.GoldType = GoldType.GoldValue3;
            // Setting GoldType activates only the matching model of the four.
            Assert.Equal(new[] { false, false, true, false }, models.Select(m => m.activeSelf));
            coin._Type = LootType.Gold;
            coin._Value = 5;
            coin.ApplyCollection();
            // Collecting a NaN value adds neither coins nor a loot count, so the totals remain 5
            // coins and 1 item.
            coin._Value = float.NaN;
            coin.ApplyCollection();
            Assert.Equal((5f, 1), ((float)FightStats.FloatCoins, (int)FightStats.TotalGoodLootCollected));

            CraftingMaterialLootItem crystal = new GameObject("Crystal").AddComponent<CraftingMaterialLootItem>();
            crystal._Type = LootType.CraftingMaterial;
            // The crystal needs a mesh filter and renderer before its material is set, because
            // setting it copies the material onto the renderer.
            crystal._MeshFilter = crystal.gameObject.AddComponent<MeshFilter>();
            crystal._MeshRenderer = crystal.gameObject.AddComponent<MeshRenderer>();
            CraftingMaterial material = ScriptableObject.CreateInstance<CraftingMaterial>();
            material._Rarity = GachaData.eRarity.Epic;
            material._Mesh = new Mesh();
            material._Material = new Material();
            crystal.CraftingMaterial = material;
            Assert.Equal(("Epic", GachaData.eRarity.Epic), (crystal.RarityString, crystal.Rarity));
            Assert.Same(material._Material, crystal._MeshRenderer.material);
            crystal.ApplyCollection();
            Assert.Equal(new[] { material }, FightStats.CollectedCraftingMaterials);
            // The crystal is the second good loot item after the coin.
            Assert.Equal(2, (int)FightStats.TotalGoodLootCollected);

            StatsDisplayItem display = new GameObject("Stats").AddComponent<StatsDisplayItem>();
            string[] labels = { "_TitleText", "_StatTypeText", "_StatValueText" };
            // Each private label field of the display is filled through reflection, and each label
            // gets a UILabel beside its NGUILabel.
            NGUILabel[] texts = labels.Select(name =>
            {
                GameObject label = new GameObject(name);
                label.AddComponent<UILabel>();
                NGUILabel text = label.AddComponent<NGUILabel>();
                typeof(StatsDisplayItem).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(display, text);
                return text;
            }).ToArray();
            WarriorStatBoostLootItem boost = new GameObject("Boost").AddComponent<WarriorStatBoostLootItem>();
            boost._StatModifiers._StatModifications.Add(new WarriorStatModifiers.StatModification { _Stat = WarriorStat.ELEMENTAL_ATTACK });
            display.InitialiseForLootItem(boost);
            // A single stat modification gives a +10 title and names its stat as the type.
            Assert.Equal(("+10 Elemental Attack", "Elemental Attack"), (texts[0].Text, texts[1].Text));
            boost._StatModifiers._StatModifications.Add(new WarriorStatModifiers.StatModification { _Stat = WarriorStat.HEALTH });
            display.InitialiseForLootItem(boost);
            // With two modifications the type falls back to the general "Stat Boost".
            Assert.Equal("Stat Boost", texts[1].Text);
            display.InitialiseForLootItem(new GameObject("Empty Boost").AddComponent<WarriorStatBoostLootItem>());
            // A boost without modifications leaves the title from before and shows the general
            // type.
            Assert.Equal(("+10 Elemental Attack", "Stat Boost"), (texts[0].Text, texts[1].Text));

            TrinketLootItem trinket = new GameObject("Trinket").AddComponent<TrinketLootItem>();
            trinket._TrinketAssetName = "PoisonDartTrinket";
            display.InitialiseForLootItem(trinket);
            // The trinket's asset name is split into words, with "Trinket" kept as the last word.
            Assert.Equal("Poison Dart Trinket", texts[0].Text);
            trinket._TrinketAssetName = "";
            display.InitialiseForLootItem(trinket);
            // An empty asset name is shown as "Unknown".
            Assert.Equal("Unknown", texts[0].Text);

            // The value text is set first so the test can show that a score boost clears it.
            texts[2].Text = "old";
            StatsBoostLootItem score = new GameObject("Score").AddComponent<StatsBoostLootItem>();
            score._ScoreStat = FightStatsDisplay.FightStatType.BestStrike;
            display.InitialiseForLootItem(score);
            // A score boost's title is the stat's enum name as written in code.
            Assert.Equal(("BestStrike", ""), (texts[0].Text, texts[2].Text));
        }

        [Fact]
        public void TheMapsReceiversCentreTheMapAndCloseItOutsideTheFirstTutorials()
        {
            MapScreen screen = OpenMap();
            Transform gate = At<GateMapLocation>("Gate").transform;
            // Shortening the move lets the wait below end within RunUntil's limit.
            screen.transform.Find("Centre On Gate").GetComponent<CenterWorldMap>()._Duration = 0.01f;
            screen.transform.Find("Centre On Gate").GetComponent<CenterWorldMap>().Trigger();
            // Centring moves the gate's parent by the gate's local offset negated; for example, a
            // gate at (3, -2, 0) leaves its parent at (-3, 2, 0).
            Assert.True(Scene.RunUntil(() => gate.parent.localPosition == Vector3.zero - gate.localPosition));

            CloseMapScreen close = screen.transform.Find("Close").GetComponent<CloseMapScreen>();
            TutorialSaveGame.Instance.ResetGameData();
            // With tutorials reset, the close receiver keeps the map open.
            close.Trigger();
            Assert.True(screen.gameObject.activeSelf);
            TutorialSaveGame.Instance.DisableTutorials();
            close.Trigger();
            Assert.False(screen.gameObject.activeSelf);
            // Tutorials are reset again and the map reopened, so the scene is left as OpenMap
            // found it.
            TutorialSaveGame.Instance.ResetGameData();
            screen.gameObject.SetActive(true);

            // the bucket needs a map location beside it
            Assert.NotNull(new GameObject("Bucket").AddComponent<ChangeCollectibleBasedOnBucket>().GetComponent<MapLocation>());
        }

        [Fact]
        public void ABossFightLoadsTheArenasDressingForItsLocationType()
        {
            _ = Scene.Server;
            // Existing battle controllers are destroyed so that only the fight built next is in
            // the scene.
            foreach (BattleController old in Object.FindObjectsOfType(typeof(BattleController)))
                Object.DestroyImmediate(old.gameObject);
            HostExample.BuildFight();
            // The location type is set after the fight is built, and the dressing appears one
            // frame later.
            FightInfo.LocationType = MapLocation.LocationType.Boss;
            PlayerLoop.RunFrame();
            Assert.NotNull(Scene.Find("BossFightDressing"));
        }
    }
}
