/*
 * Exercises the battle HUD against the game's shared fight state: fight statistics and their
 * labels, damage announcements feeding health-bar stacking and ghosting, battle start, quit and
 * paid revive, and the effect message queue and map hearts. Each test builds its GameObjects
 * inactive, sets their fields, then activates them, so components wake with their wiring already
 * in place. PlayerLoop.RunFrame and Scene.RunUntil advance frames until the asserted state
 * appears. State shared across tests, such as FightInfo.LocationType and Time.timeScale, is put
 * back after being changed, and test objects are destroyed at the end.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BattleHudTests
    {
        /// <summary>
        /// Makes an inactive GameObject named after T, gives it a UILabel with the given text, adds
        /// T and only then activates it. Unity delays Awake and OnEnable for components on an
        /// inactive object until it is activated, so T starts up with the label already present and
        /// filled. Returns the T component; the caller destroys its GameObject.
        /// </summary>
        static T Labelled<T>(string text) where T : MonoBehaviour
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            go.AddComponent<UILabel>().text = text;
            T added = go.AddComponent<T>();
            go.SetActive(true);
            return added;
        }

        [Fact]
        public void FightStatisticsRecordStrikesAndCoinsAndTheDisplayShowsThemByType()
        {
            // Scene.Server is read only for the effect of getting it; the value is discarded.
            _ = Scene.Server;
            // Reset clears statistics left by earlier tests, so the best, last and average below
            // come only from the two strikes.
            FightStats.Reset();
            // Strikes go in as fractions and are read back as percentages: 0.4 and 0.8 give a best
            // and last of 80 and an average of (40 + 80) / 2 = 60, checked within a small range to
            // allow for float rounding.
            FightStats.StrikePerformed(0.4f);
            FightStats.StrikePerformed(0.8f);
            // IntCoins is expected to drop the fraction of FloatCoins, so 12.4 reads as 12.
            FightStats.FloatCoins = 12.4f;
            Assert.Equal((80f, 80f, 12), ((float)FightStats.BestStrike, (float)FightStats.LastStrike, (int)FightStats.IntCoins));
            Assert.InRange((float)FightStats.AverageStrike, 59.9f, 60.1f);

            // Each display's label text is a template in which # stands for the value its _Type
            // selects; the expected "Coins: 12" and "80.0%" show coins as a whole number and the
            // best strike with one decimal.
            FightStatsDisplay coins = Labelled<FightStatsDisplay>("Coins: #");
            coins._Type = FightStatsDisplay.FightStatType.Coins;
            FightStatsDisplay best = Labelled<FightStatsDisplay>("#%");
            best._Type = FightStatsDisplay.FightStatType.BestStrike;
            FightStatsDisplay grade = Labelled<FightStatsDisplay>("#");
            grade._Type = FightStatsDisplay.FightStatType.Grade;
            // One frame lets the displays write their values into the labels.
            PlayerLoop.RunFrame();
            Assert.Equal(("Coins: 12", "80.0%"), (coins.GetComponent<UILabel>().text, best.GetComponent<UILabel>().text));
            // Only membership in the grade symbols is checked, since the grade for these two
            // strikes depends on the rank settings.
            Assert.Contains(grade.GetComponent<UILabel>().text, BattleRankSettings.Instance._GradeSymbols);
            Object.Destroy(grade.gameObject);

            // the best fight gets the last symbol, and its index names that symbol
            FightStats.Reset();
            // Full scores on each kind of recorded event: a strike of 1, a decision of 1, and one
            // good loot both spawned and collected.
            FightStats.StrikePerformed(1f);
            FightStats.DecisionTaken(1f);
            FightStats.GoodLootSpawned();
            FightStats.GoodLootCollected();
            string[] symbols = BattleRankSettings.Instance._GradeSymbols;
            // BattleGradeIndex is checked against the same symbols array, so the grade and its
            // index must agree.
            Assert.Equal((symbols[symbols.Length - 1], symbols[symbols.Length - 1]), (FightStats.BattleGrade, symbols[FightStats.BattleGradeIndex]));
            // Reset above cleared the coins, so they are set again for the counter to reach 12.
            FightStats.FloatCoins = 12.4f;

            // the gold counter counts the collected gold up on the label
            CountUpGold counter = Labelled<CountUpGold>("0");
            // _Label is assigned by hand; Labelled only added the UILabel.
            counter._Label = counter.GetComponent<UILabel>();
            counter._StatToCountup = CountUpGold.Type.GOLD_COLLECTED;
            // A short TimelineEffect duration keeps the count-up brief, so the wait below ends
            // soon.
            counter.gameObject.AddComponent<TimelineEffect>().duration = 0.05f;
            counter.Trigger();
            // RunUntil runs frames until the label reads "12" or the 2000 bound is spent, and the
            // assert fails if it gives up first.
            Assert.True(Scene.RunUntil(() => counter._Label.text == "12", 2000));
            Object.Destroy(coins.gameObject);
            Object.Destroy(best.gameObject);
            Object.Destroy(counter.gameObject);
        }

        [Fact]
        public void ADamageAnnouncementPutsTheHitOnTheWarriorsHealthBarWithItsElementalStrength()
        {
            // A fresh fight supplies the warriors, tag mechanics and health bars used below.
            FightTests.NewFightForTutorial();
            GameObject go = new GameObject("Damage Announcement");
            go.SetActive(false);
            DamageAnnouncement announcement = go.AddComponent<DamageAnnouncement>();
            // One label and one timeline fill every label and timeline slot of the announcement;
            // the test checks the tag mechanics' health-bar numbers, not which label shows.
            announcement._LocalDamage = announcement._LocalElementalDamage = announcement._EnemyDamage = announcement._EnemyElementalDamage = go.AddComponent<UILabel>();
            announcement._ShowLocalDamage = announcement._ShowEnemyDamage = announcement._ShowDamageWeakMod = announcement._ShowDamageSameMod = announcement._ShowDamageStrongMod = announcement._ShowDamageNeutralMod = go.AddComponent<Timeline>();
            go.SetActive(true);

            // a hit on the local warrior in the opponent's turn; in its own turn it would be damage over time
            BattleController.Instance.TurnWarriorType = WarriorType.Opponent;
            // The hit of 3 is recorded as the tag mechanic's last damage event, for warrior 0 with
            // NEUTRAL strength.
            RuntimeWarriorStats.Instance.ApplyDamage(WarriorType.Local, 3f, 0f, string.Empty, true);
            TagMechanic.DamageEvent hit = TagOutMechanic.Instance.LastDamageEvent;
            Assert.Equal((0, 3f, ElementalRelationships.eRelativeStrength.NEUTRAL), (hit.WarriorIndex, hit.Damage, hit.Strength));
            // Showing 2 on warrior 0 stacks 2 on its bar, while its ghosting of 5 matches the 3
            // already taken plus the 2 shown.
            announcement.Show(WarriorType.Local, 0, 2f, 0f);
            Assert.Equal((2f, 5f), (TagOutMechanic.Instance.StackedDamage(0), TagOutMechanic.Instance.Ghosting(0)));
            // With stacking forced for warrior 0, the next shown damage adds to the stack: 2 + 1 =
            // 3.
            announcement.SetForceDamageToStack(WarriorType.Local, 0, true);
            announcement.Show(WarriorType.Local, 0, 1f, 0f);
            Assert.Equal(3f, TagOutMechanic.Instance.StackedDamage(0));

            // With _ClearGhostingFromHealthBar set, Trigger empties warrior 0's ghosting.
            DamageAnnouncementEvents clear = go.AddComponent<DamageAnnouncementEvents>();
            clear._ClearGhostingFromHealthBar = true;
            clear.Trigger();
            Assert.Equal(0f, TagOutMechanic.Instance.Ghosting(0));
            // the ghosting cleared is on the bar of the warrior last hit
            int front = RuntimeWarriorStats.Instance.OpponentWarriorIndex;
            announcement.Show(WarriorType.Opponent, front, 2f, 0f);
            Assert.NotEqual(0f, OpponentTagMechanic.Instance.Ghosting(front));
            clear.Trigger();
            Assert.Equal(0f, OpponentTagMechanic.Instance.Ghosting(front));
            // a FIRE opponent's hit on a WIND warrior is announced as stronger, as its damage is reckoned
            RuntimeWarriorStats.Instance.GetActive(WarriorType.Opponent).Clan = WarriorClan.eClan.FIRE;
            RuntimeWarriorStats.Instance.GetActive(WarriorType.Local).Clan = WarriorClan.eClan.WIND;
            announcement.Show(WarriorType.Local, 0, 1f, 1f);
            Assert.Equal((ElementalRelationships.eRelativeStrength.STRONGER, 1.5f), (TagOutMechanic.Instance.LastDamageEvent.Strength, TagOutMechanic.Instance.LastDamageEvent.AlignmentModifier));
            // The two lookups take the clans in opposite orders: WIND then FIRE for relative
            // strength, FIRE then WIND for the 0.5 alignment modifier, while the recorded event
            // for the same hit holds 1.5.
            Assert.Equal(ElementalRelationships.eRelativeStrength.STRONGER, ElementalRelationships.Instance.GetRelativeStrength(WarriorClan.eClan.WIND, WarriorClan.eClan.FIRE));
            Assert.Equal(0.5f, ElementalRelationships.Instance.GetAlignmentModifier(WarriorClan.eClan.FIRE, WarriorClan.eClan.WIND));
            Object.Destroy(go);
        }

        [Fact]
        public void BattleEventsStartAndQuitTheFightAndTheSecondChanceRevivesForGems()
        {
            BattleController battle = FightTests.NewFightForTutorial();
            BattleEvents events = new GameObject("Battle Events").AddComponent<BattleEvents>();
            events._StartBattle = true;
            // With _StartBattle set, Trigger starts the fight, so NotFighting turns false.
            events.Trigger();
            Assert.False(battle.NotFighting);

            // 100 damage is enough to kill every local warrior in this fight, as the next assert
            // confirms.
            RuntimeWarriorStats.Instance.ApplyDamage(WarriorType.Local, 100f, 0f, string.Empty, false);
            Assert.True(RuntimeWarriorStats.Instance.AreAllLocalWarriorsDead());
            // Five gems are added so there are gems to pay with; the balance is read after adding
            // so the expected result is exact.
            PlayerStats.Instance.AddGems(5, "test", string.Empty, false);
            int gems = PlayerStats.Instance.Gems;
            // GoldenHeart returns true when the revive goes through: the BattleData cost is taken
            // from the gems and local health comes back to 1, compared to three decimal places.
            Assert.True(battle.GoldenHeart());
            Assert.Equal(gems - BattleData.Instance._SecondChanceHardCurrencyCost, PlayerStats.Instance.Gems);
            Assert.Equal(1f, RuntimeWarriorStats.Instance.GetHealth(WarriorType.Local), 3);

            // _StartBattle is cleared first so the next Trigger only quits.
            events._StartBattle = false;
            events._QuitBattle = true;
            events.Trigger();
            // Quitting leaves the fight stopped and not won.
            Assert.True(battle.NotFighting);
            Assert.False(battle.FightWon);

            // quitting hides the opponent's mana, not its turn: once the fight goes on, its turn strikes again
            OpponentAttackMechanic turn = battle.GetComponentInChildren<OpponentAttackMechanic>();
            // A frame lets the quit reach the HUD before its objects are checked.
            PlayerLoop.RunFrame();
            Assert.False(turn._OpponentMana._PowerSegements.gameObject.activeSelf);
            Assert.True(turn.gameObject.activeSelf);
            battle.ContinueBattle();
            // With no mana chunks no special is affordable, so the queued opponent turn is a
            // strike and becomes the active mechanic.
            turn._OpponentMana.SetManaChunks(0);
            turn.PriorityQueue();
            PlayerLoop.RunFrame();
            Assert.True(turn._OpponentMana._PowerSegements.gameObject.activeSelf);
            Assert.Same(turn, battle.ActiveMechanic);

            // In a Tower fight the pause menu's restart button is expected to show disabled; the
            // static location is set back to Story afterwards for later tests.
            FightInfo.LocationType = MapLocation.LocationType.Tower;
            GameObject menu = new GameObject("Pause Menu");
            // The menu is built inactive so PauseMenu wakes with its restart button already
            // assigned.
            menu.SetActive(false);
            menu.AddComponent<PauseMenu>()._RestartButton = menu.AddComponent<NGUIButton>();
            menu.SetActive(true);
            Assert.False(menu.GetComponent<NGUIButton>().ShownEnabled);
            FightInfo.LocationType = MapLocation.LocationType.Story;
            Object.Destroy(menu);
            Object.Destroy(events.gameObject);
        }

        [Fact]
        public void HudEffectMessagesQueueBeyondTheirSlotsAndHeartsFillWithTheWarriorsHealth()
        {
            _ = Scene.Server;
            GameObject hud = new GameObject("HUD");
            hud.SetActive(false);
            GameObject grid = new GameObject("Player Messages");
            // The grid is parented under the HUD so activating the HUD starts both; the template
            // message is a child of the grid.
            grid.transform.parent = hud.transform;
            grid.AddComponent<UIGrid>();
            GameObject template = new GameObject("Message");
            template.transform.parent = grid.transform;
            HUDEffectMessage message = template.AddComponent<HUDEffectMessage>();
            message._Label = template.AddComponent<UILabel>();
            message._Timeline = template.AddComponent<Timeline>();
            message._Timeline.length = 0.05f;
            HUDEffectMessageSystem messages = grid.AddComponent<HUDEffectMessageSystem>();
            messages._MessageTemplate = message;
            // Two slots: after the first frame the grid holds exactly two message components,
            // which the test uses as the slots.
            messages._NumberOfMessages = 2;
            HUDEffectController controller = hud.AddComponent<HUDEffectController>();
            controller._PlayerMessageSystem = messages;
            hud.SetActive(true);
            PlayerLoop.RunFrame();

            HUDEffectMessage[] slots = grid.GetComponentsInChildren<HUDEffectMessage>();
            Assert.Equal(2, slots.Length);
            // Three messages for two slots: the first two show at once in slot order, and "three"
            // waits.
            foreach (string text in new[] { "one", "two", "three" })
            {
                HUDEffectController.Instance.TriggerMessage(WarriorType.Local, text, null);
            }
            Assert.Equal(new[] { "one", "two" }, System.Array.ConvertAll(slots, slot => slot._Label.text));
            // The 0.05 timeline length lets a slot finish its message soon, after which the
            // waiting "three" appears in one of the slots.
            Assert.True(Scene.RunUntil(() => System.Array.Exists(slots, slot => slot._Label.text == "three"), 2000));

            // the map's hearts: two of the player's three are full
            PlayerStats.Instance.Health = 2;
            GameObject row = new GameObject("Hearts");
            row.SetActive(false);
            GameObject heartTemplate = new GameObject("Heart");
            heartTemplate.transform.parent = row.transform;
            Heart first = heartTemplate.AddComponent<Heart>();
            first._Filling = heartTemplate.AddComponent<UIFilledSprite>();
            Hearts hearts = row.AddComponent<Hearts>();
            hearts._Template = first;
            // A change rate of 100 per second lets each filling reach 0 or 1 by the next frame, so
            // the exact fill checks hold.
            hearts._MaxChangePerSecond = 100f;
            row.SetActive(true);
            PlayerLoop.RunFrame();
            // Hearts is expected to show one Heart per point of MaxHealth, all found by
            // FindObjectsOfType.
            Heart[] shown = (Heart[])Object.FindObjectsOfType(typeof(Heart));
            Assert.Equal(PlayerStats.Instance.MaxHealth, shown.Length);
            Assert.Equal(2, System.Array.FindAll(shown, heart => heart._Filling.fillAmount == 1f).Length);
            Assert.Equal(PlayerStats.Instance.MaxHealth - 2, System.Array.FindAll(shown, heart => heart._Filling.fillAmount == 0f).Length);

            // a flashing heart keeps a real alpha while the game is paused
            shown[0].Flash = true;
            // A time scale of 0 runs a frame with no scaled time passing; the alpha must still be
            // a number afterwards, and the scale goes back to 1 because Time.timeScale is global.
            Time.timeScale = 0f;
            PlayerLoop.RunFrame();
            Time.timeScale = 1f;
            PlayerLoop.RunFrame();
            Assert.False(float.IsNaN(shown[0]._Filling.alpha));
            // Each heart's own GameObject is destroyed as well as the row.
            foreach (Heart heart in shown) Object.Destroy(heart.gameObject);
            Object.Destroy(row);
            Object.Destroy(hud);
        }
    }
}
