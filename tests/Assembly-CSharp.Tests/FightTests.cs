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

        public static BattleController NewFightForTutorial() { return NewFight(out _); }

        [Fact]
        public void LoadingATacticMakesItsMechanicOnceAndActivatingItConfiguresAndQueuesIt()
        {
            BattleController battle = NewFight(out _);
            TacticType berserk = TacticsData.Instance.GetTacticData(Tactic.Berserk)._TacticType;
            berserk.LoadTactic();
            berserk.LoadTactic();
            Assert.Single(Object.FindObjectsOfType(typeof(LocalBerserker)));

            berserk.FirstActivate();
            LocalBerserker mechanic = (LocalBerserker)berserk.Mechanic;
            Assert.Equal((2f, 0.05f), (mechanic._Strength, mechanic._PercentageOfDamageDoneGivenToSelf));
            PlayerLoop.RunFrame();
            Assert.Same(mechanic, battle.ActiveMechanic);

            // every tactic configures and queues its own mechanic; the random one draws another
            foreach (TacticsData.TacticData data in TacticsData.Instance._TacticData.Where(d => d._TacticType != null))
            {
                data._TacticType.LoadTactic();
                data._TacticType.FirstActivate();
                Assert.True(data._TacticType.Mechanic != null, data._TacticType.name);
            }
            LocalRandom random = (LocalRandom)Mechanic.GetMechanic("LocalRandom");
            Assert.NotEqual(Tactic.None, random.GetTactic(0));
            Assert.Contains(0, TacticsMechanic.Instance.RevealedRandom);
            Assert.Equal(TacticsData.Instance.GetTacticData(random.GetTactic(0)).Name, TacticsData.Instance.GetTacticData(Tactic.Random).NameDuringBattle);
            Object.DestroyImmediate(battle.gameObject);
        }

        [Fact]
        public void TacticsDataNamesEachTacticAndSetsItsIconOrLogsAMissingTexture()
        {
            _ = Scene.Server;
            TacticsData.TacticData dart = TacticsData.Instance.GetTacticData(Tactic.PoisonDart);
            Assert.Equal((Tactic.PoisonDart, "Poison Dart"), (dart._TacticType.GetEnum(), dart.Name));
            UITexture icon = new GameObject("Icon").AddComponent<UITexture>();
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
            fire.LoadMechanic();
            ice.LoadMechanic();
            Assert.Single(Object.FindObjectsOfType(typeof(EnemyElementalAOE)));
            fire.SetupMechanicWithSettings(1f);
            EnemyElementalAOE aoe = (EnemyElementalAOE)fire.Mechanic;
            Assert.Equal((1f, 0.5f), (aoe._PercentageDamageDoneToCurrentWarrior, aoe._PercentDamageDoneToOffscreenWarrior1));
            Assert.Equal("Poison", ((EnemySpecialSetting)Resources.Load("EnemySpecials/EnemyPoisonSettings", typeof(EnemySpecialSetting)))._Name.Translate());
        }

        [Fact]
        public void TheOpponentStrikesOrUsesAnAffordableSpecialAndItsManaIsCapped()
        {
            BattleController battle = NewFight(out OpponentAttackMechanic turn);
            OpponentAttackMechanic.OpponentMana mana = turn._OpponentMana;
            Assert.Equal(1, mana.ManaRemaining);
            mana.AddManaChunks(100);
            Assert.Equal(6, mana.ManaRemaining);
            mana.UseManaSegment();
            Assert.Equal((3, 1f), (mana.ManaRemaining, mana.ManaSegments));

            // a special is affordable: the second opponent tags in and its poison is queued
            turn.StartMechanic();
            Assert.Equal(1, RuntimeWarriorStats.Instance.OpponentWarriorIndex);
            Assert.True(mana.ManaRemaining < 3);
            PlayerLoop.RunFrame();
            Assert.IsType<EnemyPoison>(battle.ActiveMechanic);
            Assert.Equal("Poison", SpecialAnnouncement.Instance._Text.text);

            // nothing affordable: a normal strike, whose damage lands when its event says
            mana.SetManaChunks(0);
            turn._Settings._EnemySpecial = null;
            float health = RuntimeWarriorStats.Instance.GetHealth(WarriorType.Local);
            turn.StartMechanic();
            Assert.True(turn._Timelines._StartTimeline.isPlaying);
            GameObject events = new GameObject("Strike Events");
            OpponentAttackMechanicEvents hit = events.AddComponent<OpponentAttackMechanicEvents>();
            hit._ApplyDamage = true;
            hit.Trigger();
            Assert.True(RuntimeWarriorStats.Instance.GetHealth(WarriorType.Local) < health);
            Object.DestroyImmediate(battle.gameObject);
            Object.Destroy(events);
        }

        [Fact]
        public void AnOpponentWarriorIsMadeFromMapStatsAndFightInfoDescribesTheFight()
        {
            _ = Scene.Server;
            OpponentFightSettings settings = OpponentFightSettings.FromMapStats(new MapStats.OpponentStats { _Health = 8, _PhysicalAttack = 6, _ElementalAttack = 4 }, 0.3f);
            Assert.Equal((8f, 7f, 3f, WarriorClan.eClan.FIRE), (settings._NumHearts, settings._StrikeStrength, settings._ElementalAttack, settings._Elemental));
            Assert.Equal(10f, OpponentFightSettings.FromMapStats(new MapStats.OpponentStats { _PhysicalAttack = 10 })._StrikeStrength);

            OpponentTemplate template = ScriptableObject.CreateInstance<OpponentTemplate>();
            template._ElementalRatio = 0.25f;
            template._AttackVariance = 1.2f;
            OpponentWarrior grind = new OpponentWarrior();
            grind.InitialiseFromOpponentTemplate(template, 1, 0f, new GlobalGrindMatchSettings.MinMaxSettings { _MinHealth = 10, _MaxHealth = 20, _MinAttack = 100, _MaxAttack = 200 });
            Assert.Equal((90, 30, 10), ((int)Mathf.Round(grind._OpponentFightSettings._StrikeStrength), (int)Mathf.Round(grind._OpponentFightSettings._ElementalAttack), (int)grind._OpponentFightSettings._NumHearts));
            Assert.InRange(grind._XP, 0, 99);

            OpponentWarrior warrior = new OpponentWarrior { _OpponentFightSettings = settings };
            warrior._WarriorStatModifiers._StatModifications.Add(new WarriorStatModifiers.StatModification { _Stat = WarriorStat.ATTACK, _Fraction = 0.5f });
            Assert.Equal(10.5f, warrior.GetStat(WarriorStat.ATTACK));
            Assert.Throws<UnityException>(() => warrior.GetUnmodifiedStat((WarriorStat)99));

            FightInfo.Default();
            Assert.Equal((MapLocation.LocationType.Story, 3, 0), (FightInfo.LocationType, FightInfo.NumberOfWarriorsInFight, FightInfo.YourWarriors.Count));
            FightInfo.CompleteLevel("1-1");
            FightInfo.CompleteLevel("1-1");
            Assert.True(FightInfo.CompletedLevel("1-1"));
            Assert.Equal(-1, FightInfo.ReverseLookupWarrior(new CollectibleWarrior()));
        }
    }
}
