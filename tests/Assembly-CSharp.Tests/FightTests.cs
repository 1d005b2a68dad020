/*
 * Checks fight set-up and turn flow in a fight built fresh by HostExample.BuildFight: the player's
 * tactics, the opponent's strikes and specials, and how opponent warriors are made from map stats,
 * templates and collectible warriors. A turn starts when a mechanic is queued with PriorityQueue
 * and a frame runs; an opponent strike lands and its turn ends only when StrikeLands fires the
 * strike's events, so tests call it before the next turn. BattleController.ActiveMechanic tells
 * which mechanic holds the turn and is null between turns. Shared data changed on the way, such as
 * a warrior's tactic, the rank table or the trinket list, is put back in finally blocks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FightTests
    {
        /// <summary>A fresh fight as the example builds it: the player's warrior (special strength 2) against two opponents, the second with a special.</summary>
        static BattleController NewFight(out OpponentAttackMechanic opponentTurn)
        {
            _ = Scene.Server;
            foreach (BattleController old in Object.FindObjectsOfType(typeof(BattleController)))
                Object.DestroyImmediate(old.gameObject);
            BattleController battle = HostExample.BuildFight();
            opponentTurn = battle.GetComponentInChildren<OpponentAttackMechanic>();
            return battle;
        }

        /// <summary>
        /// For other test classes that need a fight but not its opponent turn.
        /// </summary>
        public static BattleController NewFightForTutorial() { return NewFight(out _); }

        /// <summary>The opponent's strike lands and its turn ends, as the strike timeline's events say.</summary>
        static void StrikeLands()
        {
            // Setting both flags and triggering applies the strike's damage and finishes the
            // mechanic in one call; the helper object is destroyed afterwards.
            OpponentAttackMechanicEvents hit = new GameObject("Strike Events").AddComponent<OpponentAttackMechanicEvents>();
            hit._ApplyDamage = hit._FinishedMechanic = true;
            hit.Trigger();
            Object.Destroy(hit.gameObject);
        }

        /// <summary>
        /// The warrior in front on the given side.
        /// </summary>
        static RuntimeWarriorStats.WarriorState Front(WarriorType side) { return RuntimeWarriorStats.Instance.GetActive(side); }

        [Fact]
        public void TheFightsStartLoadsItsMechanicsAndATacticTakesEffectWhenUsed()
        {
            BattleController battle = NewFight(out OpponentAttackMechanic turn);
            // The front opponent's health and maximum are set to 50 so the damage checks start
            // from a known value.
            Front(WarriorType.Opponent).Health = Front(WarriorType.Opponent).MaxHealth = 50f;
            // the start loaded the warrior's tactic and the opponents' special, and queued the opponent's turn
            Assert.Single(Object.FindObjectsOfType(typeof(LocalBerserker)));
            Assert.NotNull(Mechanic.GetMechanic("EnemyPoison"));
            TacticType berserk = TacticsData.Instance.GetTacticData(Tactic.Berserk)._TacticType;
            berserk.LoadTactic();
            Assert.Single(Object.FindObjectsOfType(typeof(LocalBerserker)));
            PlayerLoop.RunFrame();
            // One frame runs the queued opponent turn, whose strike lands before the player acts.
            Assert.Same(turn, battle.ActiveMechanic);
            StrikeLands();

            // the berserker strikes the opponent, takes its share of the damage and ends its turn
            berserk.FirstActivate();
            LocalBerserker mechanic = (LocalBerserker)berserk.Mechanic;
            // The berserker's strength 2 and self-damage fraction 0.05 come from its tactic; the
            // next frame applies them and ends its turn.
            Assert.Equal((2f, 0.05f), (mechanic._Strength, mechanic._PercentageOfDamageDoneGivenToSelf));
            float opponentHealth = Front(WarriorType.Opponent).Health, ownHealth = Front(WarriorType.Local).Health;
            PlayerLoop.RunFrame();
            Assert.Null(battle.ActiveMechanic);
            // Worked example: damage is twice the local attack, taken from the opponent, and 5
            // percent of it, damage * 0.05, is taken from the local warrior.
            float damage = 2f * Front(WarriorType.Local).Attack;
            Assert.Equal(opponentHealth - damage, Front(WarriorType.Opponent).Health, 3);
            Assert.Equal(ownHealth - damage * 0.05f, Front(WarriorType.Local).Health, 3);

            // the poison tactic poisons the opponent, who is hurt at each of its turns until the poison's turns run out
            TacticType poison = TacticsData.Instance.GetTacticData(Tactic.Poison)._TacticType;
            poison.LoadTactic();
            poison.FirstActivate();
            PlayerLoop.RunFrame();
            LocalPoison poisoned = (LocalPoison)poison.Mechanic;
            // Poison starts with as many turns left as the tactic's _Turns.
            Assert.Equal(((PoisonTactic)poison)._Turns, poisoned.TurnsLeft);
            opponentHealth = Front(WarriorType.Opponent).Health;
            // Zero mana keeps the opponent from a special, so its queued turn is a strike, and the
            // poison hurts it by DamagePerTurn as that turn starts.
            turn._OpponentMana.SetManaChunks(0);
            turn.PriorityQueue();
            PlayerLoop.RunFrame();
            Assert.Equal(opponentHealth - poisoned.DamagePerTurn, Front(WarriorType.Opponent).Health, 3);
            StrikeLands();

            // every tactic configures and queues its own mechanic, which takes effect and ends its turn; the random one draws another
            foreach (TacticsData.TacticData data in TacticsData.Instance._TacticData.Where(d => d._TacticType != null))
            {
                data._TacticType.LoadTactic();
                data._TacticType.FirstActivate();
                Assert.True(data._TacticType.Mechanic != null, data._TacticType.name);
            }
            // Every queued mechanic must run and end within the bound, leaving no active mechanic.
            Assert.True(Scene.RunUntil(() => battle.ActiveMechanic == null, 100));
            LocalRandom random = (LocalRandom)Mechanic.GetMechanic("LocalRandom");
            Assert.NotEqual(Tactic.None, random.GetTactic(0));
            Assert.Contains(0, TacticsMechanic.Instance.RevealedRandom);
            // The random tactic reveals its draw for slot 0 and, during battle, shows the drawn
            // tactic's name.
            Assert.Equal(TacticsData.Instance.GetTacticData(random.GetTactic(0)).Name, TacticsData.Instance.GetTacticData(Tactic.Random).NameDuringBattle);

            // a warrior's disrupt stops the opponent's tagging for its next turn: the battle tells it before each mechanic starts
            CollectibleWarriorStats stats = WarriorCollection.GetWarriorStats("DefaultCollectibleWarrior");
            // The warrior stats get Disrupt as their tactic for StartBattle to load; finally
            // restores Berserk even if an assertion throws.
            stats._Tactic = Tactic.Disrupt;
            try
            {
                battle.StartBattle();
                TacticType disrupt = TacticsData.Instance.GetTacticData(Tactic.Disrupt)._TacticType;
                disrupt.FirstActivate();
                PlayerLoop.RunFrame();
                // The disrupt turns off the opponent's tagging; after its strike and one more
                // queued turn, tagging is enabled again within the bound.
                Assert.False(turn._Settings._TaggingEnabled);
                StrikeLands();
                turn.PriorityQueue();
                Assert.True(Scene.RunUntil(() => turn._Settings._TaggingEnabled, 5));
            }
            finally
            {
                stats._Tactic = Tactic.Berserk;
            }
            // DestroyImmediate removes this fight at once so the next fight built is the only one.
            Object.DestroyImmediate(battle.gameObject);
        }

        [Fact]
        public void TacticsDataNamesEachTacticAndSetsItsIconOrLogsAMissingTexture()
        {
            _ = Scene.Server;
            TacticsData.TacticData dart = TacticsData.Instance.GetTacticData(Tactic.PoisonDart);
            // PoisonDart's display name is "Poison Dart".
            Assert.Equal((Tactic.PoisonDart, "Poison Dart"), (dart._TacticType.GetEnum(), dart.Name));
            UITexture icon = new GameObject("Icon").AddComponent<UITexture>();
            // With true as the second argument the icon gets the 64-pixel texture and a local x
            // scale of 64; a null target only logs an error.
            dart.SetUpTexture(icon, true);
            Assert.Equal((64, 64f), (icon.mainTexture.width, icon.transform.localScale.x));
            dart.SetUpTexture(null);
            Assert.True(Scene.Logged("Trying to set up texture for Special, but the UITexture is Null or missing!"));
            Object.Destroy(icon.gameObject);
        }

        [Fact]
        public void AnEnemySpecialLoadsItsMechanicOnceAndPushesItsSettings()
        {
            NewFight(out _);
            EnemySpecialSetting fire = (EnemySpecialSetting)Resources.Load("EnemySpecials/EnemyElementalAOEFireSettings", typeof(EnemySpecialSetting));
            EnemySpecialSetting ice = (EnemySpecialSetting)Resources.Load("EnemySpecials/EnemyElementalAOEIceSettings", typeof(EnemySpecialSetting));
            // Fire and ice settings share one EnemyElementalAOE mechanic: loading both leaves a
            // single instance.
            fire.LoadMechanic();
            ice.LoadMechanic();
            Assert.Single(Object.FindObjectsOfType(typeof(EnemyElementalAOE)));
            // Pushing the fire settings with strength 1 sets full damage to the front warrior and
            // half to the first offscreen one.
            fire.SetupMechanicWithSettings(1f);
            EnemyElementalAOE aoe = (EnemyElementalAOE)fire.Mechanic;
            Assert.Equal((1f, 0.5f), (aoe._PercentageDamageDoneToCurrentWarrior, aoe._PercentDamageDoneToOffscreenWarrior1));
            // The poison special's name translates to "Poison".
            Assert.Equal("Poison", ((EnemySpecialSetting)Resources.Load("EnemySpecials/EnemyPoisonSettings", typeof(EnemySpecialSetting)))._Name.Translate());
        }

        [Fact]
        public void TheOpponentStrikesOrUsesAnAffordableSpecialWhichTakesEffectAndItsManaIsCapped()
        {
            BattleController battle = NewFight(out OpponentAttackMechanic turn);
            OpponentAttackMechanic.OpponentMana mana = turn._OpponentMana;
            // The opponent starts with one unit of mana.
            Assert.Equal(1, mana.ManaRemaining);

            // its first turn, with no special affordable, is a strike, whose damage lands when its event says
            float health = Front(WarriorType.Local).Health;
            PlayerLoop.RunFrame();
            // The strike has begun when its start timeline is playing or has moved on.
            Assert.True(turn._Timelines._StartTimeline.isPlaying || turn._Timelines._StartTimeline.time > 0);
            StrikeLands();
            Assert.True(Front(WarriorType.Local).Health < health);
            Assert.Null(battle.ActiveMechanic);

            // Adding 100 chunks leaves 6 remaining, the cap; using one segment takes it to 3 and
            // ManaSegments to 1.
            mana.AddManaChunks(100);
            Assert.Equal(6, mana.ManaRemaining);
            mana.UseManaSegment();
            Assert.Equal((3, 1f), (mana.ManaRemaining, mana.ManaSegments));

            // a special is affordable: the second opponent tags in, pays, and its poison takes effect and ends its turn
            turn.PriorityQueue();
            PlayerLoop.RunFrame();
            // After a frame the second opponent, index 1, is in front, it has paid mana below 3,
            // and the special's name is announced.
            Assert.Equal(1, RuntimeWarriorStats.Instance.OpponentWarriorIndex);
            Assert.True(mana.ManaRemaining < 3);
            Assert.Equal("Poison", SpecialAnnouncement.Instance._Text.text);
            PlayerLoop.RunFrame();
            Assert.Null(battle.ActiveMechanic);
            EnemyPoison poison = (EnemyPoison)Mechanic.GetMechanic("EnemyPoison");
            // Poison from the opponent lasts 3 turns at 0.6 times the special strength 2, that is
            // 1.2 per turn.
            Assert.Equal((3, 0.6f * 2f), (poison.TurnsLeft, poison.DamagePerTurn));

            // the battle goes on: at the opponent's next turn the poison hurts the player's warrior
            mana.SetManaChunks(0);
            health = Front(WarriorType.Local).Health;
            turn.PriorityQueue();
            PlayerLoop.RunFrame();
            Assert.Same(turn, battle.ActiveMechanic);
            Assert.Equal((health - 1.2f, 2), (Front(WarriorType.Local).Health, poison.TurnsLeft));
            StrikeLands();

            // another special: the phantom shield raises the opponent's armour for its turns, then lets it go
            EnemySpecialSetting shield = (EnemySpecialSetting)Resources.Load("EnemySpecials/EnemyPhantomShieldSettings", typeof(EnemySpecialSetting));
            shield.LoadMechanic();
            shield.SetupMechanicWithSettings(1f);
            EnemyPhantomShield shieldMechanic = (EnemyPhantomShield)shield.Mechanic;
            float armour = Front(WarriorType.Opponent).ArmourReduction;
            // Queuing the shield and running a frame adds its boost to the front opponent's armour
            // reduction.
            shieldMechanic.PriorityQueue();
            PlayerLoop.RunFrame();
            Assert.Equal(armour + shieldMechanic._PhysicalArmourBoostAmount, Front(WarriorType.Opponent).ArmourReduction);
            // The loop runs _Turns + 1 opponent turns, each a strike with zero mana, after which
            // the armour is back to its old value.
            for (int i = 0; i <= shieldMechanic._Turns; i++)
            {
                mana.SetManaChunks(0);
                turn.PriorityQueue();
                PlayerLoop.RunFrame();
                StrikeLands();
            }
            Assert.Equal(armour, Front(WarriorType.Opponent).ArmourReduction);

            // the opponent in front at the start has its special from the start: with the mana, its first turn uses it
            FightInfo.OpponentWarriors.Reverse();
            battle.StartBattle();
            Assert.Same(FightInfo.OpponentWarriors[0]._OpponentFightSettings._Special, turn._Settings._EnemySpecial);
            mana.SetManaToFull();
            Assert.True(Scene.RunUntil(() => poison.TurnsLeft == 3, 3));
            Assert.Equal(0, RuntimeWarriorStats.Instance.OpponentWarriorIndex);
            Object.DestroyImmediate(battle.gameObject);
        }

        [Fact]
        public void AnOpponentWarriorIsMadeFromMapStatsAndFightInfoDescribesTheFight()
        {
            _ = Scene.Server;
            // Worked example: attacks 6 and 4 total 10, split by the ratio 0.3 into a strike of 7
            // and elemental 3; health 8 becomes 8 hearts and the clan is FIRE. With only a
            // physical attack of 10 and no ratio passed, the whole 10 is strike.
            OpponentFightSettings settings = OpponentFightSettings.FromMapStats(new MapStats.OpponentStats { _Health = 8, _PhysicalAttack = 6, _ElementalAttack = 4 }, 0.3f);
            Assert.Equal((8f, 7f, 3f, WarriorClan.eClan.FIRE), (settings._NumHearts, settings._StrikeStrength, settings._ElementalAttack, settings._Elemental));
            Assert.Equal(10f, OpponentFightSettings.FromMapStats(new MapStats.OpponentStats { _PhysicalAttack = 10 })._StrikeStrength);

            OpponentTemplate template = ScriptableObject.CreateInstance<OpponentTemplate>();
            template._ElementalRatio = 0.25f;
            template._AttackVariance = 1.2f;
            OpponentWarrior grind = new OpponentWarrior();
            // At level 1 and 0 the numbers fit the minimums: attack 100 times the variance 1.2 is
            // 120, split 0.75 to a strike of 90 and 0.25 to elemental 30, and the hearts are the
            // minimum health of 10.
            grind.InitialiseFromOpponentTemplate(template, 1, 0f, new GlobalGrindMatchSettings.MinMaxSettings { _MinHealth = 10, _MaxHealth = 20, _MinAttack = 100, _MaxAttack = 200 });
            Assert.Equal((90, 30, 10), ((int)Mathf.Round(grind._OpponentFightSettings._StrikeStrength), (int)Mathf.Round(grind._OpponentFightSettings._ElementalAttack), (int)grind._OpponentFightSettings._NumHearts));
            // XP is only checked to lie in 0 to 99.
            Assert.InRange(grind._XP, 0, 99);

            OpponentWarrior warrior = new OpponentWarrior { _OpponentFightSettings = settings };
            warrior._WarriorStatModifiers._StatModifications.Add(new WarriorStatModifiers.StatModification { _Stat = WarriorStat.ATTACK, _Fraction = 0.5f });
            // A fraction of 0.5 on ATTACK gives 10.5, the strike strength 7 raised by half; an
            // unknown stat value throws UnityException.
            Assert.Equal(10.5f, warrior.GetStat(WarriorStat.ATTACK));
            Assert.Throws<UnityException>(() => warrior.GetUnmodifiedStat((WarriorStat)99));

            // a daily reward match's opponent, made from map stats with no special, takes its turn
            BattleController battle = NewFight(out OpponentAttackMechanic turn);
            // The fight's opponents are replaced by the single map-stat warrior before StartBattle
            // reads them.
            FightInfo.OpponentWarriors.Clear();
            FightInfo.OpponentWarriors.Add(warrior);
            battle.StartBattle();
            // Full mana, yet with no special the turn still starts its strike timeline.
            turn._OpponentMana.SetManaToFull();
            PlayerLoop.RunFrame();
            Assert.True(turn._Timelines._StartTimeline.isPlaying || turn._Timelines._StartTimeline.time > 0);
            Object.DestroyImmediate(battle.gameObject);

            // an opponent made from a collectible warrior takes its skills from the skill tree, and a mimic loads the player's specials
            OpponentWarrior collectible = new OpponentWarrior();
            collectible.InitialiseFromWarriorStats(WarriorCollection.GetWarriorStats("DefaultCollectibleWarrior"), 1, 0f, new GlobalGrindMatchSettings.MinMaxSettings { _MinHealth = 10, _MaxHealth = 20, _MinAttack = 5, _MaxAttack = 10 }, new GachaData.eRarity[0]);
            // The collectible's special shows as "Poison" during battle; loading the mimic's
            // mechanic also loads EnemyBerserker.
            Assert.Equal("Poison", collectible._OpponentFightSettings._Special.NameDuringBattle(WarriorType.Opponent));
            ((EnemySpecialSetting)Resources.Load("EnemySpecials/EnemyMimicSettings", typeof(EnemySpecialSetting))).LoadMechanic();
            Assert.NotNull(Mechanic.GetMechanic("EnemyBerserker"));

            // three talisman slots with a single trinket of the allowed rarity get that trinket
            WarriorRank[] ranks = ArmyReference.Army._WarriorRanks;
            // Rank 0 is kept and three ranks at levels 2, 3 and 4 each give a talisman slot, so a
            // level-4 warrior gets three slots; with one ring added to the trinket list, the Epic
            // rarity allowed yields that ring alone.
            ArmyReference.Army._WarriorRanks = new[] { ranks[0], new WarriorRank { _MinLevel = 2, _Reward = WarriorRank.EvolutionReward.TalismanSlot },
                new WarriorRank { _MinLevel = 3, _Reward = WarriorRank.EvolutionReward.TalismanSlot }, new WarriorRank { _MinLevel = 4, _Reward = WarriorRank.EvolutionReward.TalismanSlot } };
            Trinket ring = (Trinket)Resources.Load("TrinketData/AngelRing2Trinket", typeof(Trinket));
            TrinketReference.Instance.WarriorTrinkets.Add(ring);
            try
            {
                OpponentWarrior equipped = new OpponentWarrior();
                equipped.InitialiseFromWarriorStats(WarriorCollection.GetWarriorStats("DefaultCollectibleWarrior"), 4, 0f, new GlobalGrindMatchSettings.MinMaxSettings { _MinHealth = 10, _MaxHealth = 20, _MinAttack = 5, _MaxAttack = 10 }, new[] { GachaData.eRarity.Epic });
                Assert.Equal(3, equipped._NumberOfTalismanSlots);
                Assert.Equal(new[] { ring.GetAssetName() }, equipped._TrinketAssetNames);
            }
            finally
            {
                // The rank table and trinket list are put back even if an assertion throws.
                ArmyReference.Army._WarriorRanks = ranks;
                TrinketReference.Instance.WarriorTrinkets.Remove(ring);
            }

            // Default resets FightInfo to a three-warrior Story fight with no warriors chosen.
            FightInfo.Default();
            Assert.Equal((MapLocation.LocationType.Story, 3, 0), (FightInfo.LocationType, FightInfo.NumberOfWarriorsInFight, FightInfo.YourWarriors.Count));
            // Completing the same level twice is allowed and it still reads as completed; a
            // warrior not in the fight looks up as -1.
            FightInfo.CompleteLevel("1-1");
            FightInfo.CompleteLevel("1-1");
            Assert.True(FightInfo.CompletedLevel("1-1"));
            Assert.Equal(-1, FightInfo.ReverseLookupWarrior(new CollectibleWarrior()));
        }
    }
}
