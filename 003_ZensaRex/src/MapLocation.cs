using System;
using UnityEngine;

/// <summary>
/// A place on the world map, below its Map. It shows its state with the timeline of that state;
/// once a just-unlocked or just-completed timeline has played, the state settles. Selecting it opens
/// its side bar.
/// </summary>
public class MapLocation : MonoBehaviour
{
	public enum LocationType
	{
		Story,
		Boss,
		Gate,
		Gacha,
		Gifting,
		Events,
		Tower,
		PVP,
		WeekdayFight
	}

	public enum State
	{
		LOCKED,
		UNLOCKED,
		JUST_UNLOCKED,
		COMPLETE,
		JUST_COMPLETE
	}

	public enum eStoryBookTriggerType
	{
		LocationClicked,
		LocationCompleted
	}

	/// <summary>
	/// A story book chapter played when the location is clicked or completed.
	/// </summary>
	[Serializable]
	public class StoryBookTrigger
	{
		public bool _PlayChapter;
		public eStoryBookTriggerType _Type;
		public string _Chapter;
	}

	public string _EnvironmentName;

	public MapLocationSideBar _SideBar;

	[EnumArray(typeof(State))]
	public Timeline[] _StateTimelines = new Timeline[0];

	State _currentState = State.UNLOCKED;

	/// <summary>
	/// Unlocked unless the location's kind decides its state.
	/// </summary>
	public State CurrentState
	{
		get { return _currentState; }
		set { _currentState = value; }
	}

	public bool Locked
	{
		get { return CurrentState == State.LOCKED; }
	}

	public bool Complete
	{
		get { return CurrentState == State.COMPLETE || CurrentState == State.JUST_COMPLETE; }
	}

	/// <summary>
	/// The map this location is on.
	/// </summary>
	public Map Map
	{
		get
		{
			for (Transform parent = transform; parent != null; parent = parent.parent)
			{
				Map map = parent.GetComponent<Map>();
				if (map != null)
				{
					return map;
				}
			}
			return null;
		}
	}

	public MapScreen MapScreen
	{
		get { return global::MapScreen.Instance; }
	}

	public virtual LocationType GetLocationType()
	{
		return LocationType.Story;
	}

	Timeline StateTimeline
	{
		get { return (int)CurrentState < _StateTimelines.Length ? _StateTimelines[(int)CurrentState] : null; }
	}

	/// <summary>
	/// Plays the current state's timeline.
	/// </summary>
	public virtual void InitialiseVisuals()
	{
		if (StateTimeline != null)
		{
			StateTimeline.Play();
		}
	}

	protected virtual void LateUpdate()
	{
		if ((CurrentState == State.JUST_UNLOCKED || CurrentState == State.JUST_COMPLETE) && (StateTimeline == null || !StateTimeline.isPlaying))
		{
			CurrentState = CurrentState == State.JUST_UNLOCKED ? State.UNLOCKED : State.COMPLETE;
		}
	}
}

/// <summary>
/// One map of the world map; its locations are below it.
/// </summary>
public class Map : MonoBehaviour
{
	public int _MapIndex;
}
