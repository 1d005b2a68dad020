/*
 * Plays the timeline only when the current fight's location type matches the configured one.
 */
using UnityEngine;

public class LocationTypePlayConditionalTimeline : PlayConditionalTimeline 
{
	public MapLocation.LocationType _LocationType;
	
	public override bool ConditionTrue
	{
		get
		{
			return FightInfo.LocationType == _LocationType;
		}
	}
}
