/*
 * Shows or hides a notification effect on a button according to a chosen game condition: warriors
 * able to train, or enough currency for a gacha pull. Each frame the condition is compared with
 * whether the particle system is playing, and the show or hide timeline is played when the two
 * disagree.
 */
using UnityEngine;
using System.Linq;

public class ButtonNotificationManager : MonoBehaviour {
    public enum Condition { AnyWarriorsReadyToTrain, EnoughCurrencyForGacha }
    public Condition _Condition;

    public ParticleSystem _ParticleSystem;
    public Timeline ShowNotificationTimeline;
    public Timeline HideNotificationTimeline;

    public bool _Debug;
    public bool _DebugShouldTrigger;

    void Update() {
        // Nothing is played while the particle state already matches the condition.
        if (ShouldTrigger && _ParticleSystem.isStopped) {
            ShowNotificationTimeline.Play();
        } else if (!ShouldTrigger && _ParticleSystem.isPlaying) {
            HideNotificationTimeline.Play();
        }
    }

    bool ShouldTrigger {
        get {
            // In debug mode the inspector flag replaces the real condition.
            if (_Debug) return _DebugShouldTrigger;
            return ConditionTrue;
        }
    }

    bool ConditionTrue {
        get {
            bool result = false;

            switch (_Condition) {
                case Condition.AnyWarriorsReadyToTrain:
                    // A warrior is ready when its XP reaches the amount needed for the next level,
                    // e.g. a level 3 warrior is checked against XPRequired(4).
                    result = WarriorCollectionSaveGame.Instance.GetWarriors().Any(w => w._Xp >= WarriorTrainingProgressionData.Instance.XPRequired(w._XpLevel + 1));
                    break;
                case Condition.EnoughCurrencyForGacha:
                    result = PlayerStats.Instance.VisualGems >= GachaData.Instance._PremiumPrizes._Cost || 
                             PlayerStats.Instance.SocialCurrency >= GachaData.Instance._SocialPrizes._Cost;
                    break;
            }

            return result;
        }
    }
}
