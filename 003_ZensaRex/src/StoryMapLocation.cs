using UnityEngine;

/// <summary>
/// A story match on the map: complete once its match is, unlocked once the match before it is.
/// </summary>
public class StoryMapLocation : MapLocation
{
	public int _MatchIndex;

	NGUIButton _button;

	void Start()
	{
		_button = GetComponentInChildren<NGUIButton>();
		_button.Trigger.Triggered += ButtonPressed;
	}

	public override void InitialiseVisuals()
	{
		bool previousComplete = _MatchIndex == 0 || MapSaveGame.Instance.IsStoryMatchComplete(Map._MapIndex, _MatchIndex - 1);
		CurrentState = MapSaveGame.Instance.IsStoryMatchComplete(Map._MapIndex, _MatchIndex) ? State.COMPLETE : previousComplete ? State.UNLOCKED : State.LOCKED;
		base.InitialiseVisuals();
	}

	void ButtonPressed()
	{
		MapScreen.LocationSelected(this);
	}
}

/// <summary>
/// A story location's side bar: it sets up the location's match, which the navbar button starts
/// while the location is unlocked.
/// </summary>
public class StoryMapLocationSideBar : MapLocationSideBar
{
	public override void Initialise(MapLocation location, bool skipToVisibleState = false)
	{
		base.Initialise(location, skipToVisibleState);
		FightInfo.MapIndex = location.Map._MapIndex;
		FightInfo.MatchIndex = ((StoryMapLocation)location)._MatchIndex;
		FightInfo.Environment = _RandomLocation ? World.Instance.RandomEnvironment(location._EnvironmentName) : location._EnvironmentName;
		SceneSingleton<MapNavbarButton>.Instance.SetEnabled(!location.Locked);
		SceneSingleton<MapNavbarButton>.Instance.SetTargetsWhenClicked(null, null, location.MapScreen.FightTriggered);
	}
}
