/*
 * Animates one stage of the PVP points result on a label and keeps the player profile's stars and
 * rank in step with it. Trigger reads the point breakdown from BattleController's PVP response and
 * picks a start and an end for the chosen stage. Update then moves the value toward the end at a
 * fixed rate over the TimelineEffect's duration, showing the distance still left. FinaliseCountup
 * runs at the end, or on disable while counting, and stores the ending points and rank. An
 * initialise-only instance just sets the profile to the pre-fight points and shows the size of the
 * stage.
 */
using System;
using ZensaRex.Timeline;
using ZensaRex.Warriors;
using UnityEngine;

public class CountPVPStat : EventReceiver
{
    /// <summary>
    /// The bonus stages chain: power starts at the pre-fight points, difficulty starts after power,
    /// and KO starts after both, so each stage picks up where the previous one ends. POINTS_LOST
    /// runs straight from the before points to the after points.
    /// </summary>
    public enum Type
    {
        DIFFICULTY_BONUS,
        POWER_BONUS,
        KO_BONUS,
        POINTS_LOST
    };
    public Type _StatToCount;
    public bool _InitialiseOnly = false;

    public UILabel _Label = null;
    public Timeline _RankChangeTimeline;

    private bool _isCounting = false;
    private float _quantityShown = 0;
    private float _startQuantity = 0;
    private float _endingQuantity = 0;
    private float _quantityPerSecond = 0;
    private bool _countingUp = false;
    private bool _playedRankChangeTimeline = false;
    private int _lastRank;

    public override void Trigger()
    {
        float duration = GetComponent<TimelineEffect>().duration;

        var pointData = BattleController.Instance._PVPResponse.YourPointCalc;
        // The pre-fight reward is base plus difficulty, scaled by the event multiplier; base 10,
        // difficulty 5 and multiplier 2 give 30. The same multiplier scales the team bonus and the
        // KO bonus.
        float preFight = (pointData.PreFightReward.Base + pointData.PreFightReward.DifficultyModifier) * pointData.PreFightReward.EventMultiplier;
        float powerups = pointData.PreFightReward.TeamCompositionBonus * pointData.PreFightReward.EventMultiplier;
        float ko = pointData.PostFightReward.CrowdSpecialBonus * pointData.PreFightReward.EventMultiplier;

        switch (_StatToCount)
        {
            case Type.POWER_BONUS:
                _quantityShown = BattleController.Instance._PVPResponse.YourScore.Before.Points;
                _endingQuantity = powerups;
                _endingQuantity += _quantityShown;
                break;

            case Type.DIFFICULTY_BONUS:
                _quantityShown = BattleController.Instance._PVPResponse.YourScore.Before.Points + powerups;
                _endingQuantity = preFight;
                _endingQuantity += _quantityShown;
                break;

            case Type.KO_BONUS:
                _quantityShown = BattleController.Instance._PVPResponse.YourScore.Before.Points + preFight + powerups;
                _endingQuantity = ko;
                _endingQuantity += _quantityShown;
                break;

            case Type.POINTS_LOST:
                _quantityShown = BattleController.Instance._PVPResponse.YourScore.Before.Points;
                _endingQuantity = BattleController.Instance._PVPResponse.YourScore.After.Points;
                break;
        }

        if(_InitialiseOnly)
        {
            PVPSessionData.PlayerProfile.Stars = BattleController.Instance._PVPResponse.YourScore.Before.Points;
            PVPSessionData.PlayerProfile.Rank = CalculateRank(PVPSessionData.PlayerProfile.Stars.Value);
            _startQuantity = Mathf.Abs(_endingQuantity - _quantityShown);
            _Label.text = ((int)_startQuantity).ToString();
            return;
        }

        // The rate is signed, so a loss counts down: 100 to 80 over 2 seconds is -10 per second.
        _quantityPerSecond = (_endingQuantity - _quantityShown) / duration;
        _isCounting = true;
        _countingUp = _endingQuantity >= _quantityShown;
        _playedRankChangeTimeline = false;
        _lastRank = CalculateRank((int)_quantityShown);
        _startQuantity = Mathf.Abs(_endingQuantity - _quantityShown);
    }

    void Update()
    {
        if(_isCounting)
        {
            _quantityShown += Time.deltaTime * _quantityPerSecond;

            float numShown = _quantityShown;
            float maxNum = _endingQuantity;

            // Negating both values lets one >= test detect the end in either direction. At 90
            // heading to 80 it compares -90 with -80 and keeps going; at 79.5 it compares -79.5
            // with -80 and finishes.
            if(!_countingUp)
            {
                numShown *= -1f;
                maxNum *= -1f;
            }

            if(numShown >= maxNum)
            {
                FinaliseCountup();
            }
            else
            {
                PVPSessionData.PlayerProfile.Stars = (int)_quantityShown;
                PVPSessionData.PlayerProfile.Rank = CalculateRank((int)_quantityShown);

                // The label shows how much of the stage remains, so it falls toward 0 whichever
                // way the points move.
                _startQuantity = Mathf.Abs(_endingQuantity - _quantityShown);
                _Label.text = ((int)_startQuantity).ToString();

                // The rank-change timeline plays at most once per Trigger, on the first frame
                // where the rank differs from the rank at the start of the count.
                if(!_playedRankChangeTimeline)
                {
                    int rank = CalculateRank((int)_quantityShown);
                    if(rank != _lastRank)
                    {
                        if(_RankChangeTimeline != null)
                        {
                            _RankChangeTimeline.Play();
                        }
                        _playedRankChangeTimeline = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns 999 when the season has no current metadata, so every point value maps to that same
    /// rank and no rank change is seen.
    /// </summary>
    private int CalculateRank(int zPoints)
    {
        var configData = PVPSeason.Instance.GetCurrentMetaData();
        if(configData == null)
            return 999;

        return configData.GetRankFromPoints(zPoints).rankNumber;
    }

    void OnDisable()
    {
        // Only a count still running jumps to its end: initialise-only instances never count, and
        // one not triggered or already finished must not write its ending points into the profile.
        if(_InitialiseOnly || !_isCounting) {
			return;
		}
        FinaliseCountup();
    }

    /// <summary>
    /// Writing the exact ending value removes any overshoot from the last frame's step.
    /// </summary>
    void FinaliseCountup()
    {
        _isCounting = false;
        PVPSessionData.PlayerProfile.Stars = (int)_endingQuantity;
        PVPSessionData.PlayerProfile.Rank = CalculateRank((int)_endingQuantity);
        _Label.text = "0";
    }
}
