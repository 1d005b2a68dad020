/*
 * Exercises game startup and several systems it brings up, against the in-process server reached
 * through Scene.Server. RunStartup is one full startup attempt: it creates a StartupFlow, pumps
 * frames until the flow reports Complete or Failed, then destroys it. Logged counts matching lines
 * in the shared Scene.Logs, so a test can compare counts before and after a run to prove something
 * happened exactly once. The tests change shared static state, such as the server's config diffs,
 * BattleData, Time.timeScale and the kept config file, and some restore it in finally blocks
 * because these objects outlive each test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameStartTests
    {
        /// <summary>
        /// The server's ConfigDiffs are keyed by this string, so an entry under it is what the
        /// running build receives.
        /// </summary>
        static readonly string Version = GameConfig.FormattedForAnalytics;
        /// <summary>
        /// Where startup keeps the last config diff it accepted; the tests read, overwrite and
        /// delete it to steer the fallback path.
        /// </summary>
        static readonly string Kept = Path.Combine(Application.persistentDataPath, "ABConfig.json");

        /// <summary>
        /// The flags are read from the returned object after its GameObject is destroyed. The
        /// Assert makes a run where neither flag is set fail here, instead of showing up later as a
        /// wrong result.
        /// </summary>
        static StartupFlow RunStartup()
        {
            StartupFlow flow = new GameObject("Startup").AddComponent<StartupFlow>();
            Assert.True(Scene.RunUntil(() => flow.Complete || flow.Failed));
            Object.Destroy(flow.gameObject);
            return flow;
        }

        static int Logged(string text)
        {
            // Matches lines that contain the text rather than equal it. The count is taken while
            // holding the list's lock.
            lock (Scene.Logs) return Scene.Logs.Count(l => l.Contains(text));
        }

        [Fact]
        public void StartupAppliesTheServersConfigDiffKeepsItAndFallsBackToItOnceWhenTheServerFails()
        {
            // The discarded read evaluates the property only for its side effects, before the test
            // touches the server.
            _ = Scene.Server;
            // Saved so the finally block can put the entry back, even after the test has removed
            // it.
            string original = Scene.Server.ConfigDiffs[Version];
            // One experiment that overrides BattleData._SecondChanceHardCurrencyCost with 5 and
            // carries state key "exp-7".
            const string diff = "{\"stateKey\":\"exp-7\",\"experiments\":[{\"experimentUUID\":\"e1\",\"stateID\":\"b\",\"gameData\":{\"BattleData\":{\"_SecondChanceHardCurrencyCost\":5}}}]}";
            try
            {
                // The same diff is served first with 7. A later 5 then proves that a new answer
                // replaces the earlier value, not that a value was left over.
                Scene.Server.ConfigDiffs[Version] = diff.Replace(":5", ":7");
                Assert.True(RunStartup().Complete);
                Assert.Equal(7, BattleData.Instance._SecondChanceHardCurrencyCost);
                Scene.Server.ConfigDiffs[Version] = diff;
                Assert.True(RunStartup().Complete);
                Assert.Equal(5, BattleData.Instance._SecondChanceHardCurrencyCost);
                Assert.Equal("exp-7", ZensaRexAnalytics.StateKey);
                // The server's text is kept verbatim, which the later fallback steps rely on.
                Assert.Equal(diff, File.ReadAllText(Kept));

                // the server has nothing for this version: the kept config is applied again
                Scene.Server.ConfigDiffs.Remove(Version);
                // Reset to 1 before each fallback run, so that reading 5 afterwards can only come
                // from the kept file.
                BattleData.Instance._SecondChanceHardCurrencyCost = 1;
                Assert.True(RunStartup().Complete);
                Assert.Equal(5, BattleData.Instance._SecondChanceHardCurrencyCost);

                // an answer that isn't JSON falls back too, once, and isn't kept
                Scene.Server.ConfigDiffs[Version] = "not json";
                BattleData.Instance._SecondChanceHardCurrencyCost = 1;
                // Counted before the run. Exactly one more afterwards shows the fallback completes
                // startup once and not twice.
                int completions = Logged("Startup: complete");
                Assert.True(RunStartup().Complete);
                Assert.Equal(5, BattleData.Instance._SecondChanceHardCurrencyCost);
                Assert.Equal(completions + 1, Logged("Startup: complete"));
                // The unparsable answer did not overwrite the kept diff.
                Assert.Equal(diff, File.ReadAllText(Kept));

                // with the server down and only a broken config kept, or nothing kept, the step fails once
                Scene.Server.ConfigDiffs.Remove(Version);
                // The server has no entry and the kept file no longer parses, so there is nothing
                // to fall back to.
                File.WriteAllText(Kept, "not json");
                int failures = Logged("step ConfigDiff failed");
                StartupFlow flow = RunStartup();
                Assert.True(flow.Failed && !flow.Complete);
                // Checks both counters at once: no new completion and exactly one new failure
                // line.
                Assert.Equal((completions + 1, failures + 1), (Logged("Startup: complete"), Logged("step ConfigDiff failed")));
                File.Delete(Kept);
                // With no kept file at all, startup fails as well.
                Assert.True(RunStartup().Failed);
            }
            finally
            {
                Scene.Server.ConfigDiffs[Version] = original;
                BattleData.Instance._SecondChanceHardCurrencyCost = 1;
            }
        }

        [Fact]
        public void AConfigObjectLoadedLaterTakesTheDifferencesInItsFields()
        {
            // The outer key names a config object and the inner keys name its fields. A whole
            // string array replaces the field, and the double 0.75 must come out as the float
            // 0.75f.
            ConfigDiffSystem.Instance.SetDifferencesDictionary(new Dictionary<string, object>
            {
                { "BattleGradeSettings", new Dictionary<string, object> { { "_GradeSymbols", new[] { "C", "B", "A" } }, { "_MaxAccuracyRating", 0.75 } } },
            });
            try
            {
                Assert.Equal(new[] { "C", "B", "A" }, BattleRankSettings.Instance._GradeSymbols);
                Assert.Equal(0.75f, BattleRankSettings.Instance._MaxAccuracyRating);
            }
            finally
            {
                // Set back to null so config objects read by later tests don't pick up these
                // differences.
                ConfigDiffSystem.Instance.SetDifferencesDictionary(null);
            }
        }

        [Fact]
        public void GameConfigReadsTheBundledSettingsAndTheLabelsShowThem()
        {
            _ = Scene.Server;
            Assert.Equal("1.11.1", GameConfig.VersionString);
            Assert.Equal("2026-12-18 10:00 UTC", GameConfig.BuildTime);
            Assert.Equal("and-1.11.1", GameConfig.FormattedForAnalytics);
            Assert.Equal("http://127.0.0.1:8765/", GameConfig.GameServerURL);
            // The scene's labels show the bundled build number and the version prefixed with "v".
            Assert.Equal("Build 1", Scene.Find("Build Label").GetComponent<UILabel>().text);
            Assert.Equal("v1.11.1", Scene.Find("Version Label").GetComponent<UILabel>().text);
        }

        [Fact]
        public void ASettingsAssetIsLoadedOnceFromResources()
        {
            // SingletonAsset<T>.Instance and the type's own Instance must be the same object, and
            // BattleData's asset carries its type's name.
            StartupFlowStrings strings = SingletonAsset<StartupFlowStrings>.Instance;
            Assert.Equal("Getting the latest game settings", strings._GettingABTests.Translate());
            Assert.Same(strings, StartupFlowStrings.Instance);
            Assert.Same(BattleData.Instance, BattleData.Instance);
            Assert.Equal("BattleData", BattleData.Instance.name);
        }

        [Fact]
        public void APauseEventStopsGameTimeForItsDurationThenRestoresTheScaleBeforeIt()
        {
            _ = Scene.Server;
            // Set to 0.5 rather than left at 1, so the value restored after the pause can't be
            // mistaken for the default.
            Time.timeScale = 0.5f;
            GameTimeManagerEvents pause = new GameObject("Pause").AddComponent<GameTimeManagerEvents>();
            pause._Duration = 0.2f;
            pause.Trigger();
            // Triggered twice. The scale still returns to 0.5 later, so the second trigger does
            // not record the paused 0 as the scale to restore.
            pause.Trigger();
            Assert.True(GameTimeManager.Instance.Paused);
            Assert.Equal(0f, Time.timeScale);

            Assert.True(Scene.RunUntil(() => !GameTimeManager.Instance.Paused));
            Assert.Equal(0.5f, Time.timeScale);

            GameTimeManagerEvents unpause = new GameObject("UnPause").AddComponent<GameTimeManagerEvents>();
            unpause._Type = GameTimeManagerEvents.Type.UnPause;
            // A zero duration leaves the pause open: RunUntil gives up and returns false while the
            // game stays paused.
            pause._Duration = 0f;
            pause.Trigger();
            Assert.False(Scene.RunUntil(() => !GameTimeManager.Instance.Paused, 20));
            // The UnPause event ends the pause at once and restores the scale from before it.
            unpause.Trigger();
            Assert.Equal(0.5f, Time.timeScale);
            // Reset because Time.timeScale is global to every later test.
            Time.timeScale = 1f;
        }

        [Fact]
        public void AFightLogIsSentAsJsonAndThePlayersActivityComesBackFromTheServer()
        {
            _ = Scene.Server;
            // Strings added before BeginRound go to _header; later ones go into the round, which
            // is titled "Round 1".
            DataCollection.BeginDataCollection();
            DataCollection.AddString("Opponent: Rex");
            DataCollection.BeginRound();
            DataCollection.AddString("strike 12");
            DataCollection.EndDataCollection(DataCollection.eDestination.SERVER);

            string log = Scene.Server.FightLogs.Last();
            Assert.Contains("\"_header\":[\"Opponent: Rex\"]", log);
            Assert.Contains("\"_rounds\":[{\"_Title\":\"Round 1\",\"_Messages\":[\"strike 12\"]}]", log);

            // The assertion runs right after AddComponent with no frames pumped, so the activity
            // must be fetched and stored within that call.
            new GameObject("Activity").AddComponent<UpdatePlayerActivity>();
            Assert.Contains("fight log", PlayerStats.Instance.Activity);
        }

        [Fact]
        public void AnalyticsEventsQueueUntilPumpedThenReachTheEventingServerAsJson()
        {
            _ = Scene.Server;
            // The event only goes into a queue; nothing reaches the server until frames are pumped
            // below.
            WA.affiliate_source("tok", "tracker", "net", true, "camp", "group", "ad", null);
            Assert.DoesNotContain(Scene.Server.Events, e => e.Contains("\"tracker_token\":\"tok\""));
            // RunUntil with a condition that is never true just pumps for the given limit, and its
            // result is ignored. Single then also proves the event was sent only once.
            Scene.RunUntil(() => false, 2);
            string sent = Scene.Server.Events.Single(e => e.Contains("\"tracker_token\":\"tok\""));
            Assert.Contains("\"event\":\"affiliate_source\"", sent);
            Assert.Contains("\"first_install\":true", sent);
        }

        [Fact]
        public void AttributionEventsGoToTheirStandInsAndTheAdvertisingIdIsEmptyOffAndroid()
        {
            _ = Scene.Server;
            // These sends are checked only through the lines they log.
            WarriorsAdjust.SendAdjustPurchaseEvent("sale", 0.99, "EUR");
            WarriorsAdx.SendAdXEvent("first_time_sale", "0.99", "EUR");
            Assert.True(Scene.Logged("Adjust: event sale revenue 0.99 EUR"));
            Assert.True(Scene.Logged("AdX: event first_time_sale 0.99 EUR"));
            Assert.True(Scene.Logged("Adjust: started"));
            Assert.Equal(string.Empty, WarriorsAdjust.GetIDFA());
        }

        [Fact]
        public void TheIntroPlaysItsMovieThenItsTimeline()
        {
            _ = Scene.Server;
            Assert.NotNull(IntroSequence.Instance.GetComponent<PlayMovie>());
            GameObject intro = new GameObject("Second Intro");
            // Kept inactive while components are added and wired, so PlayMovie's enable-time code
            // sees _Timeline already set when the object is activated.
            intro.SetActive(false);
            Timeline timeline = intro.AddComponent<Timeline>();
            timeline.length = 0.05f;
            intro.AddComponent<PlayMovie>()._Timeline = timeline;
            intro.SetActive(true);
            bool finished = false;
            timeline.OnFinishedPlaying += () => finished = true;
            // Counted before activation so the assertion below can require exactly one more movie.
            int movies = Scene.Logs.Count(l => l.Contains("full-screen movie MC_Ident_Final_v1.mp4"));

            // The movie plays first, and the timeline starts within the short limit after it. Its
            // 0.05 length then lets finished be set soon after.
            Assert.True(Scene.RunUntil(() => timeline.isPlaying, 1));
            Assert.Equal(movies + 1, Scene.Logs.Count(l => l.Contains("full-screen movie MC_Ident_Final_v1.mp4")));
            Assert.True(Scene.RunUntil(() => finished));
            Object.Destroy(intro);
        }
    }
}
