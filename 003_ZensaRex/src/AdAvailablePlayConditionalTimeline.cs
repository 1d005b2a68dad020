/*
 * Plays the timeline only while the FyberManager scene singleton reports an offer available.
 */
using UnityEngine;

public class AdAvailablePlayConditionalTimeline : PlayConditionalTimeline
{
    public string _ZoneId;

    public override bool ConditionTrue
    {
        get
        {
            return SceneSingleton<FyberManager>.Instance.OfferAvailable;
        }
    }
}
