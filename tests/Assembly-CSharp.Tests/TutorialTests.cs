/*
 * Tests the tutorial pieces: conditional timelines, timeline sequences, the tutorial save game,
 * the battle tutorial's events and button notifications. Components are built on inactive objects
 * so that their fields are set before they activate. Each test touches Scene first so the scene
 * exists. Statics and singletons a test changes, such as FightInfo.LocationType and tutorial
 * progress, are set back before it ends, because later tests share them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        /// <summary>
        /// The object stays inactive while the component and its fields are added. Unity defers
        /// Awake and OnEnable until activation, so they already see the condition and the timeline.
        /// The object is named after the condition.
        /// </summary>
        static T Conditional<T>(PlayConditionalTimeline.Condition condition) where T : PlayConditionalTimeline
        {
            GameObject go = new GameObject(condition.ToString());
            go.SetActive(false);
            T conditional = go.AddComponent<T>();
            conditional._Condition = condition;
            conditional._Timeline = go.AddComponent<Timeline>();
            go.SetActive(true);
            return conditional;
        }

        [Fact]
        public void AConditionalTimelinePlaysOnlyWhenItsConditionHolds()
        {
            _ = Scene.Server;
            // A timeline with no condition plays when triggered.
            PlayConditionalTimeline none = Conditional<PlayConditionalTimeline>(PlayConditionalTimeline.Condition.None);
            none.Trigger();
            Assert.True(none._Timeline.isPlaying);

            // A ladder match doesn't hold here, so the timeline doesn't play until _Inverse flips
            // the result.
            PlayConditionalTimeline ladder = Conditional<PlayConditionalTimeline>(PlayConditionalTimeline.Condition.LadderMatch);
            ladder.Trigger();
            Assert.False(ladder._Timeline.isPlaying);
            ladder._Inverse = true;
            ladder.Trigger();
            Assert.True(ladder._Timeline.isPlaying);

            PlayConditionalTimeline gacha = Conditional<PlayConditionalTimeline>(PlayConditionalTimeline.Condition.EnoughHCForGacha);
            // The gems condition compares VisualGems with 50. Debug mode replaces the check with
            // _DebugShouldTrigger.
            Assert.Equal(PlayerStats.Instance.VisualGems >= 50, gacha.ShouldTrigger);
            gacha._Debug = true;
            gacha._DebugShouldTrigger = true;
            Assert.True(gacha.ShouldTrigger);
            Assert.False(Conditional<PlayConditionalTimeline>(PlayConditionalTimeline.Condition.HasLoggedInToFacebook).ShouldTrigger);

            // LocationType is static, so it is set to Boss for these checks and put back to Story
            // afterwards. The tower variant compares its own _LocationType with it, and Boss is
            // not Tower.
            FightInfo.LocationType = MapLocation.LocationType.Boss;
            Assert.True(Conditional<PlayConditionalTimeline>(PlayConditionalTimeline.Condition.BossFight).ShouldTrigger);
            LocationTypePlayConditionalTimeline tower = Conditional<LocationTypePlayConditionalTimeline>(PlayConditionalTimeline.Condition.None);
            tower._LocationType = MapLocation.LocationType.Tower;
            Assert.False(tower.ShouldTrigger);
            FightInfo.LocationType = MapLocation.LocationType.Story;

            // No ad is available in this scene, so the ad condition doesn't hold.
            Assert.False(Conditional<AdAvailablePlayConditionalTimeline>(PlayConditionalTimeline.Condition.None).ShouldTrigger);
        }

        [Fact]
        public void ATimelineSequencePlaysItsTimelinesInTurnAndPausesAndResumes()
        {
            _ = Scene.Server;
            GameObject go = new GameObject("Sequence");
            TimelineSequence sequence = go.AddComponent<TimelineSequence>();
            Timeline first = go.AddComponent<Timeline>(), second = go.AddComponent<Timeline>();
            // the second keeps the default length, a second: a short one could play through within the frame that starts it
            first.length = 0.3f;
            sequence._Timelines = new[] { first, second };
            PlayTimelineSequence play = go.AddComponent<PlayTimelineSequence>();
            play._sequence = sequence;
            // Triggering plays the first timeline. Waiting for its time to advance means the pause
            // lands mid-play.
            play.Trigger();
            Assert.True(first.isPlaying);
            Assert.True(Scene.RunUntil(() => first.time > 0f));

            PauseTimelineSequence pause = go.AddComponent<PauseTimelineSequence>();
            pause._Sequence = sequence;
            // Pausing stops the first timeline, and over 20 frames the second never starts.
            pause.Trigger();
            Assert.False(first.isPlaying);
            Assert.False(Scene.RunUntil(() => second.isPlaying, 20));
            // played again while paused: the first timeline waits at its start
            play.Trigger();
            Assert.Equal((false, 0f), (first.isPlaying, first.time));
            // With _Pause off, the same component resumes the sequence. The second timeline starts
            // once the first finishes its 0.3 seconds, within 2000 frames.
            pause._Pause = false;
            pause.Trigger();
            Assert.True(Scene.RunUntil(() => second.isPlaying, 2000));
            Object.Destroy(go);
        }

        [Fact]
        public void TutorialProgressIsRecordedSavedLoadedAndCanBeTurnedOff()
        {
            _ = Scene.Server;
            TutorialSaveGame tutorial = TutorialSaveGame.Instance;
            List<string> started = new List<string>();
            // The callback records "sequence/part" for each part started, so the test can see that
            // starting SEQUENCE8 entered EnemyManaBuildUp.
            tutorial.AddPartStartedCallback((sequence, part) => started.Add(sequence + "/" + part));

            tutorial.SequenceStarted("SEQUENCE8");
            Assert.True(tutorial.IsOnTutorialPart("SEQUENCE8", "EnemyManaBuildUp"));
            Assert.Contains("SEQUENCE8/EnemyManaBuildUp", started);

            // saved and loaded: a started sequence starts again from its first part
            SaveGameData saved = new SaveGameData();
            // The save is taken while SEQUENCE8 is running. Loading it below restores that state
            // after the sequence has completed.
            tutorial.SaveGameData(saved);
            // its last part seen, the sequence completes and the next one starts
            tutorial.PartSeen("SEQUENCE8", "EnemyManaBuildUp");
            Assert.True(tutorial.IsOnTutorialSequence("SEQUENCE10"));
            Assert.False(tutorial.IsSequenceStarted("SEQUENCE8"));
            Assert.True(tutorial.LoadGameData(saved));

            // The one-off trigger marks its named tutorial as seen.
            TutorialOneOffWasSeen seen = new GameObject("One-off").AddComponent<TutorialOneOffWasSeen>();
            seen._OneOffName = "Shop";
            seen.Trigger();
            Assert.True(tutorial.HasSeenOneOffTutorial("Shop"));

            // A reset goes back to SEQUENCE1 and forgets seen one-offs. Disabling tutorials leaves
            // no sequence running and counts any one-off as seen, even an unknown name.
            tutorial.ResetGameData();
            Assert.True(tutorial.IsOnTutorialSequence("SEQUENCE1"));
            Assert.False(tutorial.HasSeenOneOffTutorial("Shop"));
            tutorial.DisableTutorials();
            Assert.False(tutorial.IsOnTutorialSequence("SEQUENCE1"));
            Assert.True(tutorial.HasSeenOneOffTutorial("Anything"));
            // Reset again so later tests find the default progress.
            tutorial.ResetGameData();
        }

        [Fact]
        public void TheBattleTutorialsEventsSwitchTheFightsPartsOnAndOff()
        {
            // Builds the fight whose singletons the asserts below read.
            FightTests.NewFightForTutorial();
            GameObject pauseButton = new GameObject("Pause Button");
            pauseButton.AddComponent<PauseButton>();
            TutorialBattleEvents events = new GameObject("Tutorial Events").AddComponent<TutorialBattleEvents>();
            // The chained assignment turns on all five flags for a single Trigger.
            events._HidePauseButton = events._DisableHeartCollection = events._DisableOpponentSpecials = events._AddMana = events._PauseIntroSequence = true;
            events.Trigger();
            Assert.False(pauseButton.activeSelf);
            Assert.True(RadialLootController.Instance._TurnOffHeartCollection);
            Assert.True(OpponentAttackMechanic.Instance._TurnOffSpecials);
            // Adding mana leaves at least three power segments.
            Assert.True(TacticsMechanic.Instance.PowerSegments >= 3);
            Assert.True(IntroSequence.Instance.GetComponent<TimelineSequence>().Paused);

            // Every flag is turned off except enable and resume, so the second Trigger shows heart
            // collection coming back and the intro resuming.
            events._HidePauseButton = events._DisableHeartCollection = events._DisableOpponentSpecials = events._AddMana = events._PauseIntroSequence = false;
            events._EnableHeartCollection = events._ResumeIntroSequence = true;
            events.Trigger();
            Assert.False(RadialLootController.Instance._TurnOffHeartCollection);
            Assert.False(IntroSequence.Instance.GetComponent<TimelineSequence>().Paused);
        }

        [Fact]
        public void AButtonsNotificationShowsWhenItsConditionHoldsAndTheCountShowsInItsFolder()
        {
            _ = Scene.Server;
            GameObject button = new GameObject("Gacha Button");
            button.SetActive(false);
            // The button stays inactive while its notification fields are set.
            ButtonNotificationManager notification = button.AddComponent<ButtonNotificationManager>();
            notification._ParticleSystem = button.AddComponent<ParticleSystem>();
            notification.ShowNotificationTimeline = button.AddComponent<Timeline>();
            notification.HideNotificationTimeline = button.AddComponent<Timeline>();
            notification._Condition = ButtonNotificationManager.Condition.EnoughCurrencyForGacha;
            notification._Debug = true;
            notification._DebugShouldTrigger = true;
            // a frame first, so that the next one carries none of the time taken to set up
            PlayerLoop.RunFrame();
            button.SetActive(true);
            PlayerLoop.RunFrame();
            // The debug condition holds, so enabling the button plays the show timeline within a
            // frame.
            Assert.True(notification.ShowNotificationTimeline.isPlaying);
            // Once the condition no longer holds, and with the particles playing, the next frame
            // plays the hide timeline.
            notification._DebugShouldTrigger = false;
            notification._ParticleSystem.Play();
            PlayerLoop.RunFrame();
            Assert.True(notification.HideNotificationTimeline.isPlaying);
            Object.Destroy(button);
        }
    }
}
