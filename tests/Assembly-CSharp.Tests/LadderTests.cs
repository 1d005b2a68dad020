/*
 * Tests MultiplayerLadder progress, its save-game singleton, and the opponent and ladder screens.
 * NewLadder builds a fresh three-rung ladder with three unused opponent choices. NewTester builds
 * an inactive button holding NGUIButton and TestMultiplayerLadder, sets the action, then activates
 * it, so the component wakes up with what already chosen. Stat reads a stat label from an opponent
 * item by its position among the item's stat children. Static flags set by a test are cleared in
 * finally, because they outlive it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LadderTests
    {
        static MultiplayerLadder NewLadder()
        {
            // The first number of each entry is gold and the second battle points: completing rung
            // 0 reports 100 and 10.
            var entries = new[] { new MultiplayerLadderEntry(100, 10), new MultiplayerLadderEntry(200, 20), new MultiplayerLadderEntry(300, 30) };
            // Every opponent has a strength of 0.42, which the opponent screen shows as "Strength:
            // 42".
            var opponents = new[] { "Ann", "Bob", "Cy" }.Select(name => new MultiplayerLadderOpponentChoice(new MultiplayerLadderOpponent { _Name = name, _UserId = name, _NormalisedFightStrength = 0.42f }));
            return new MultiplayerLadder(entries, opponents);
        }

        [Fact]
        public void CompletingTheCurrentRungWithAnOpponentMovesThePlayerUp()
        {
            MultiplayerLadder ladder = NewLadder();
            Assert.Equal((0, 0, 0), (ladder.CurrentEntryIndex, ladder.GoldWon, ladder.BattlePointsWon));
            Assert.Null(ladder.HighestCompleteEntry);

            MultiplayerLadderOpponent bob = ladder._Opponents[1]._Opponent;
            // Beating an opponent advances the current rung, marks that choice used and remembers
            // the opponent as the last one beaten.
            ladder.CompleteCurrent(bob);
            Assert.Equal((1, 0, 100, 10), (ladder.CurrentEntryIndex, ladder.HighestCompleteEntryIndex, ladder.GoldWon, ladder.BattlePointsWon));
            Assert.True(ladder._Opponents[1]._Used);
            Assert.Same(bob, ladder._LastBeatenOpponent);

            ladder.CompleteCurrent(ladder._Opponents[0]._Opponent);
            ladder.CompleteCurrent(ladder._Opponents[2]._Opponent);
            Assert.True(ladder.IsComplete);
            // The totals are those of the highest rung completed, not a running sum: after all
            // three rungs they are 300 and 30, not 600 and 60. A finished ladder reports its
            // current index as -1.
            Assert.Equal((300, 30, -1), (ladder.GoldWon, ladder.BattlePointsWon, ladder.CurrentEntryIndex));
        }

        [Fact]
        public void TheLadderSaveGameKeepsTheLadderAndBanksNothingWithoutFacebook()
        {
            _ = Scene.Server;
            MultiplayerLadderSaveGame save = MultiplayerLadderSaveGame.Instance;
            // The setter tries to save and logs the failure, but the ladder stays held in memory.
            save.CurrentLadder = NewLadder();
            Assert.True(Scene.Logged("SaveGame: MultiplayerLadder could not be saved"));

            new GameObject("Choose").AddComponent<NGUIButton>();
            TestMultiplayerLadder choose = NewTester(TestMultiplayerLadder.What.CHOOSE_A_FREE_OPPONENT);
            TestMultiplayerLadder complete = NewTester(TestMultiplayerLadder.What.COMPLETE_OPPONENT);
            // The choose action stores the first free opponent in the static _ChosenOpponent. The
            // complete action beats that opponent, clears the field and advances the ladder.
            choose.Trigger();
            Assert.Same(save.CurrentLadder._Opponents[0], TestMultiplayerLadder._ChosenOpponent);
            complete.Trigger();
            Assert.Null(TestMultiplayerLadder._ChosenOpponent);
            Assert.Equal(1, save.CurrentLadder.CurrentEntryIndex);
            Assert.True(save.CurrentLadder._Opponents[0]._Used);

            int points = PlayerStats.Instance.BattlePoints;
            // Without a login the bank only logs a message. The ladder and the player's battle
            // points are left as they were.
            new GameObject("Bank").AddComponent<BankCurrentLadder>().Trigger();
            Assert.True(Scene.Logged("Battle points not saved as user has not logged in using Facebook"));
            Assert.NotNull(save.CurrentLadder);
            Assert.Equal(points, PlayerStats.Instance.BattlePoints);

            // Losing drops the ladder and flags the save game as changed.
            save.Lost();
            Assert.Null(save.CurrentLadder);
            Assert.True(save.GameDataChanged);
        }

        static string Stat(MultiplayerLadderOpponentItem item, int index)
        {
            // Index 0 is the name label and index 1 the strength label, in the order the children
            // are found.
            return item.GetComponentsInChildren<SetLabelForMultiplayerOpponentStat>()[index].GetComponent<UILabel>().text;
        }

        static TestMultiplayerLadder NewTester(TestMultiplayerLadder.What what)
        {
            GameObject button = new GameObject(what.ToString());
            button.SetActive(false);
            button.AddComponent<NGUIButton>();
            TestMultiplayerLadder tester = button.AddComponent<TestMultiplayerLadder>();
            tester.what = what;
            button.SetActive(true);
            return tester;
        }

        [Fact]
        public void TheOpponentScreenListsTheChoicesAndTheLadderShowsAWin()
        {
            _ = Scene.Server;
            MultiplayerLadder ladder = NewLadder();
            // Beating the third opponent leaves the third item shown as used and the first as not
            // used.
            ladder.CompleteCurrent(ladder._Opponents[2]._Opponent);
            MultiplayerLadderSaveGame.Instance.CurrentLadder = ladder;
            FightInfo.FrontEndInitialised = true;
            try
            {
                // The screen starts inactive, so FindObjectsOfTypeAll is used, because it also
                // finds inactive objects. Single asserts that exactly one such screen exists.
                GameObject screen = Resources.FindObjectsOfTypeAll(typeof(MultiplayerLadderOpponentScreen)).Cast<MultiplayerLadderOpponentScreen>().Single().gameObject;
                screen.SetActive(true);
                MultiplayerLadderOpponentItem[] items = screen.GetComponentsInChildren<MultiplayerLadderOpponentItem>();
                Assert.Equal(3, items.Length);
                Assert.Equal(new[] { "Name: Ann", "Name: Bob", "Name: Cy" }, items.Select(i => Stat(i, 0)));
                Assert.Equal("Strength: 42", Stat(items[0], 1));
                Assert.True(items[2]._UsedTimeline.isPlaying);
                Assert.True(items[0]._NotUsedTimeline.isPlaying);
                // The fight button stays hidden until an opponent is selected, and a used
                // opponent's button can't be triggered.
                Assert.False(screen.GetComponent<MultiplayerLadderOpponentScreen>()._FightButton.gameObject.activeSelf);
                Assert.False(items[2].GetComponentInChildren<NGUIButton>().Trigger.triggerEnabled);

                // Simulates a tap by sending OnClick to the button's GameObject.
                items[0].GetComponentInChildren<NGUIButton>().gameObject.SendMessage("OnClick");
                Assert.True(items[0]._SelectedTimeline.isPlaying);
                screen.SetActive(false);

                // the ladder: won on the current rung, then the next is up
                MultiplayerLadderUIItem[] rungs = Scene.Find("Multiplayer Ladder").GetComponentsInChildren<MultiplayerLadderUIItem>();
                // The ladder is on rung 1 after one win. A won fight plays rung 1's won effect,
                // and after some frames rung 2 shows as up next.
                FightStats.WonFight = true;
                SceneSingleton<MultiplayerLadderUI>.Instance.ShowLadderEffects();
                Assert.True(rungs[1]._WonTimeline.isPlaying);
                Assert.True(Scene.RunUntil(() => rungs[2]._UpNextTimeline.isPlaying, 2000));
            }
            finally
            {
                FightInfo.FrontEndInitialised = false;
                FightStats.WonFight = false;
            }
        }

        [Fact]
        public void TheVersusScreenShowsTheOpponentWarrior()
        {
            _ = Scene.Server;
            FrontendScreenController controller = SceneSingleton<FrontendScreenController>.Instance;
            controller._OpponentWarrior.SetActive(false);
            // The "VS" transition must turn the opponent warrior back on after the test hid it.
            controller.DoTransition("VS");
            Assert.True(controller._OpponentWarrior.activeSelf);
        }
    }
}
