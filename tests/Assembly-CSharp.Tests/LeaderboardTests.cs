/*
 * Tests LeaderboardService calls, leaderboard and PVP season metadata, the leaderboard screen and
 * the PVP stat counter, all against the test server. Answer turns the service's pair of callbacks
 * into a return value. It passes a success and a failure callback, asserts no failure was
 * reported, and returns the result. Answer reads the result as soon as the call returns, so it
 * only suits calls that invoke a callback before returning; otherwise it yields default(T). Checks
 * that need to wait pump frames with Scene.RunUntil instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    public class LeaderboardTests
    {
        static T Answer<T>(Action<Action<T>, Action<ServiceReturnError>> call)
        {
            T answer = default(T);
            ServiceReturnError? error = null;
            call(result => answer = result, failure => error = failure);
            Assert.Null(error);
            return answer;
        }

        [Fact]
        public void SubmittedScoresAreRankedOnTheTopAroundMeAndAllTimeBoards()
        {
            _ = Scene.Server;
            // The reply carries the best score kept: submitting 300 after 500 still returns 500.
            Assert.Equal(500, Answer<LeaderboardService.UpdatedLeaderboardScore>((ok, fail) => LeaderboardService.Update("board-a", 500, ok, fail)).score);
            Assert.Equal(500, Answer<LeaderboardService.UpdatedLeaderboardScore>((ok, fail) => LeaderboardService.Update("board-a", 300, ok, fail)).score);
            Scene.Server.AddScore("board-a", "ann", 900);
            Scene.Server.AddScore("board-a", "bob", 200);

            List<LeaderboardService.RankedLeaderboardEntry> top = Answer<List<LeaderboardService.RankedLeaderboardEntry>>((ok, fail) => LeaderboardService.Top("board-a", 10, ok, fail));
            // Ranked by score, highest first: 900, the player's 500, then 200. The player's entry
            // is the one flagged as the local user.
            Assert.Equal(new[] { ("ann", 1), ("guest", 2), ("bob", 3) }, top.Select(e => (e.user.username, e.rank)));
            Assert.True(top[1].IsLocalUser);

            // Asking for two entries around the player, who is ranked second, returns ranks 1 and
            // 2.
            List<LeaderboardService.RankedLeaderboardEntry> around = Answer<List<LeaderboardService.RankedLeaderboardEntry>>((ok, fail) => LeaderboardService.AroundMe("board-a", 2, ok, fail));
            Assert.Equal(new[] { ("ann", 1), ("guest", 2) }, around.Select(e => (e.user.username, e.rank)));

            Scene.Server.AddScore("pvp", "guest", 40);
            LeaderboardService.PVPAllTimeBoard allTime = Answer<LeaderboardService.PVPAllTimeBoard>((ok, fail) => LeaderboardService.PVPAllTimeGlobal(10, ok, fail));
            // With a single score on the board, the player's rank comes back as 0, not 1 as in the
            // Top ranks above.
            Assert.Equal((1, 0, 40.0), (allTime.totalSize, allTime.myRank, allTime.myScore.score));

            ServiceReturnError? friendsError = null;
            // The callback is checked right after the call, so the SecurityError must be reported
            // synchronously.
            LeaderboardService.Friends("board-a", entries => { }, error => friendsError = error);
            Assert.Equal(ServiceReturnError.SecurityError, friendsError);
        }

        [Fact]
        public void ALeaderboardSeasonGivesPrizesByTierAndTheDistanceToTheNextTier()
        {
            _ = Scene.Server;
            LeaderboardMetaData season = Answer<LeaderboardMetaData[]>((ok, fail) => LeaderboardService.MetaData("tower", ok, fail)).Single();
            Assert.Equal(eLeaderboardMetaState.Started, season.State);
            // A season started on the server with close to seven days left, so the remaining time
            // falls just under seven days.
            Assert.InRange(season.TimeRemaining.TotalDays, 6.9, 7);
            // Prize tiers end at ranks 1, 3 and 10; rank 11 earns nothing and gets -1.
            Assert.Equal((0, 1, 2, -1), (season.GetPrizeIndex(1), season.GetPrizeIndex(3), season.GetPrizeIndex(10), season.GetPrizeIndex(11)));
            // The distance is the number of places up to the next tier's last rank: rank 20 needs
            // 10 to reach 10, rank 5 needs 2 to reach 3, and rank 1 needs 0.
            Assert.Equal((10, 2, 0), (season.DistanceToNextPrize(20), season.DistanceToNextPrize(5), season.DistanceToNextPrize(1)));
            ServerReward prize = season.rewardSchema[0].Prizes.Single();
            Assert.Equal((RewardType.Gems, "50 gems"), (prize.Type, prize.ShortRewardMessage));

            // a board the server doesn't serve reports the error, not made-up seasons
            LeaderboardMetaData[] none = null;
            ServiceReturnError? failed = null;
            LeaderboardService.MetaData("retired/tower", meta => none = meta, error => failed = error);
            // Waits for either callback, since this failure may arrive after some frames.
            Assert.True(Scene.RunUntil(() => failed != null || none != null));
            Assert.Null(none);

            Leaderboards.Instance.RefreshMetaData();
            // RefreshMetaData must have set the current season by the time it returns.
            Assert.Equal(eLeaderboardMetaState.Started, Leaderboards.Instance.GetCurrentMetaData().State);
        }

        [Fact]
        public void ThePVPSeasonParsesItsStateAndMapsPointsToRanksAndRanksToPoints()
        {
            _ = Scene.Server;
            PVPSeasonMetaData season = PVPSeason.Instance.GetCurrentMetaData();
            Assert.Equal(ePVPSeasonMetaState.Started, season.State);
            Assert.True(season.HasStarted && season.IsActive && !season.HasFinished);
            // Rank 3 covers 0 to 100 points inclusive, 101 already counts as rank 2, and a very
            // high score is rank 1.
            Assert.Equal((3, 3, 2, 1), (season.GetRankFromPoints(0).rankNumber, season.GetRankFromPoints(100).rankNumber, season.GetRankFromPoints(101).rankNumber, season.GetRankFromPoints(100000).rankNumber));
            // Index 0 has no upper bound, so it returns int.MaxValue. Index 9, past the defined
            // ranks, returns the same 100 as index 2.
            Assert.Equal((int.MaxValue, 400, 100, 100), (season.GetPointsForRankIndex(0), season.GetPointsForRankIndex(1), season.GetPointsForRankIndex(2), season.GetPointsForRankIndex(9)));
            Assert.Equal(RewardType.Coins, season.GetRank(1).Prizes.Single().Type);
            // An empty reward schema yields null instead of throwing.
            Assert.Null(new PVPSeasonMetaData { rewardSchema = new PVPSeasonRank[0] }.GetRank(0));

            PVPSeasonMetaData later = new PVPSeasonMetaData { state = "Not Started", rewardSchema = new PVPSeasonRank[0] };
            // The state string "Not Started", with its space, maps to Not_Started. An unknown
            // string such as "Paused" maps to Error.
            later.ParseStateString();
            Assert.Equal(ePVPSeasonMetaState.Not_Started, later.State);
            PVPSeasonMetaData broken = new PVPSeasonMetaData { state = "Paused", rewardSchema = new PVPSeasonRank[0] };
            broken.ParseStateString();
            Assert.Equal(ePVPSeasonMetaState.Error, broken.State);
        }
    
        [Fact]
        public void TheLeaderboardScreenShowsThePlayersRankTheTimeLeftAndTheBoardOnItsEvents()
        {
            _ = Scene.Server;
            Scene.Server.AddScore("tower", "zed", 100);
            bool sent = false;
            // The player's 800 outranks the 100 added above. The wait makes sure the submission is
            // finished before the screen loads.
            LeaderboardService.Update("tower", 800, updated => sent = true, error => { });
            Assert.True(Scene.RunUntil(() => sent, 3000));
            LeaderboardController screen = LeaderboardController.Instance;
            screen.gameObject.SetActive(false);
            // Deactivating and reactivating makes the screen run its enable-time loading again.
            screen.gameObject.SetActive(true);
            Assert.True(Scene.RunUntil(() => screen._WaitingTimeline.isPlaying, 3000));
            // The waiting timeline plays while data loads. Then the info folder appears and the
            // waiting stops.
            Assert.True(Scene.RunUntil(() => screen._InfoFolder.gameObject.activeSelf && !screen._WaitingTimeline.isPlaying, 3000));

            Assert.False(screen._MessageFolder.gameObject.activeSelf);
            Assert.Equal("1", screen._YourPosition.text);
            // Just under seven days left is shown as "6 days", so partial days are dropped.
            Assert.Equal("6 days", screen._TimeRemaining.text);
            Assert.Equal(0f, screen._PositionTimeline.time);
            Assert.True(screen._BragButton.gameObject.activeSelf);
            // A fresh widget with no entries reports rank 0.
            Assert.Equal(0, new LeaderboardController.BoardWidget().GetMyRank());

            // the rows show as soon as the entries arrive, each in its look (the player's own, or its rank's)
            LeaderboardEntry[] rows = screen._LeagueBoard._GridWidget.GetComponentsInChildren<LeaderboardEntry>(true);
            // The player's own row uses appearance time 4 and the second-ranked row time 2. With
            // only two scores, the third row stays hidden.
            Assert.Equal(("guest", "800", "Champion", 4f), (rows[0]._NameLabel.text, rows[0]._ScoreLabel.text, rows[0]._PrizeLabel.text, rows[0]._AppearanceTimeline.time));
            Assert.Equal(("zed", "2", 2f), (rows[1]._NameLabel.text, rows[1]._RankLabel.text, rows[1]._AppearanceTimeline.time));
            Assert.False(rows[2].gameObject.activeSelf);
            // No assertion follows: the Brag event is only required not to throw.
            screen.TriggerGenericEvent((int)LeaderboardController.LeaderboardControllerEvents.Brag);

            screen.TriggerGenericEvent((int)LeaderboardController.LeaderboardControllerEvents.SignUp);
            Assert.Equal("FacebookLogin", SceneSingleton<FrontendScreenController>.Instance.CurrentScreen);
        }

        [Fact]
        public void APVPStatCountsItsSliceOfThePointsAndMovesTheRankWhenItCrossesOne()
        {
            _ = Scene.Server;
            UnityEngine.GameObject battle = new UnityEngine.GameObject("Battle");
            BattleController controller = battle.AddComponent<BattleController>();
            controller._PVPResponse.YourScore.Before.Points = 95;
            controller._PVPResponse.YourScore.After.Points = 90;
            // POWER_BONUS counts the team composition bonus of 10 onto the 95 starting points: the
            // stars reach 105 and cross rank 3's 100-point ceiling, so the rank moves to 2.
            controller._PVPResponse.YourPointCalc.PreFightReward.TeamCompositionBonus = 10;

            UnityEngine.GameObject stat = new UnityEngine.GameObject("Power Bonus");
            // a second's count: a frame would have to take half of it to jump from below the rank's 100 points to the end
            stat.AddComponent<TimelineEffect>().duration = 1f;
            CountPVPStat power = stat.AddComponent<CountPVPStat>();
            power._Label = stat.AddComponent<UILabel>();
            power._RankChangeTimeline = stat.AddComponent<Timeline>();
            power._StatToCount = CountPVPStat.Type.POWER_BONUS;
            // One frame runs first, so the new components have started before Trigger.
            UnityEngine.PlayerLoop.RunFrame();
            power.Trigger();
            Assert.True(Scene.RunUntil(() => PVPSessionData.PlayerProfile.Stars == 105, 2000));
            // The label ends at "0" once the whole bonus has been counted.
            Assert.Equal(("0", 2), (power._Label.text, PVPSessionData.PlayerProfile.Rank));
            // The rank-change effect has started: it is either playing or already past its start.
            Assert.True(power._RankChangeTimeline.isPlaying || power._RankChangeTimeline.time > 0);

            // a counter put away before it was triggered leaves the profile as it is
            UnityEngine.GameObject other = new UnityEngine.GameObject("KO Bonus");
            other.AddComponent<TimelineEffect>();
            other.AddComponent<CountPVPStat>()._Label = other.AddComponent<UILabel>();
            other.SetActive(false);
            // Deactivating a counter that was never triggered must not touch the player's stars.
            Assert.Equal(105, PVPSessionData.PlayerProfile.Stars);
            UnityEngine.Object.Destroy(other);

            power._StatToCount = CountPVPStat.Type.POINTS_LOST;
            power._InitialiseOnly = true;
            // With _InitialiseOnly, POINTS_LOST sets the label at once to 95 - 90 = 5. It also
            // resets the profile to the before-fight 95 points, which falls back to rank 3.
            power.Trigger();
            Assert.Equal("5", power._Label.text);
            Assert.Equal((95, 3), (PVPSessionData.PlayerProfile.Stars, PVPSessionData.PlayerProfile.Rank));
            UnityEngine.Object.Destroy(stat);
            UnityEngine.Object.Destroy(battle);
        }
    }
}
