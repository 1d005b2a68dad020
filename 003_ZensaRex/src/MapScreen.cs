using UnityEngine;

/// <summary>
/// The world map's screen, with the map locations below it. Selecting a location opens its side
/// bar and makes it the location of the next fight; the navbar button then starts that fight.
/// </summary>
public class MapScreen : SceneSingleton<MapScreen>
{
	/// <summary>
	/// A story book chapter queued by a location; it plays once the map has been drawn.
	/// </summary>
	public MapLocation.StoryBookTrigger CurrentStoryBookTrigger { get; set; }

	MapLocationSideBar _openSideBar;

	void OnEnable()
	{
		RefreshMap();
	}

	/// <summary>
	/// Redraws every location in its current state, then plays the queued chapter.
	/// </summary>
	public void RefreshMap()
	{
		foreach (MapLocation location in GetComponentsInChildren<MapLocation>(true))
		{
			location.InitialiseVisuals();
		}
		if (CurrentStoryBookTrigger != null)
		{
			StoryBookController.Instance.PlayChapter(CurrentStoryBookTrigger._Chapter, null);
			CurrentStoryBookTrigger = null;
		}
	}

	public void LocationSelected(MapLocation zLocation)
	{
		ClosePopup(false);
		FightInfo.MapLocation = zLocation;
		FightInfo.LocationType = zLocation.GetLocationType();
		_openSideBar = zLocation._SideBar;
		_openSideBar.Initialise(zLocation);
	}

	/// <summary>
	/// Closes the open side bar, and the map screen too when zCloseMapScreen is set.
	/// </summary>
	public void ClosePopup(bool zCloseMapScreen)
	{
		if (_openSideBar != null)
		{
			_openSideBar.gameObject.SetActive(false);
			_openSideBar = null;
		}
		if (SceneSingleton<MapNavbarButton>.Instance != null)
		{
			SceneSingleton<MapNavbarButton>.Instance.SetEnabled(false);
		}
		if (zCloseMapScreen)
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Starts the fight that the selected location's side bar set up, in its environment's scene.
	/// </summary>
	public void FightTriggered()
	{
		FightInfo.GenerateNewFightId();
		Application.LoadLevel(FightInfo.Environment);
	}
}

/// <summary>
/// The world map's view: it slides the map to bring a location to the centre.
/// </summary>
public class WorldMapScreen : SceneSingleton<WorldMapScreen>
{
	/// <summary>
	/// The map that slides; its child at a local position is centred by moving it to minus that.
	/// </summary>
	public Transform _Map;

	Vector3 _from;
	Vector3 _to;
	float _duration;
	float _time;
	AnimationCurve _curve;

	public void MoveToLocation(Vector3 zLocalPosition, float zDuration, AnimationCurve zCurve)
	{
		_from = _Map.localPosition;
		_to = Vector3.zero - zLocalPosition;
		_duration = zDuration;
		_time = 0f;
		_curve = zCurve;
	}

	void Update()
	{
		if (_curve == null)
		{
			return;
		}
		_time += Time.deltaTime;
		float progress = _duration > 0f ? Mathf.Clamp01(_time / _duration) : 1f;
		_Map.localPosition = _from + (_to - _from) * _curve.Evaluate(progress);
		if (progress >= 1f)
		{
			_curve = null;
		}
	}
}

/// <summary>
/// The navbar's button on the map screen: when enabled, a click moves to its screen, triggers its
/// receiver and runs its action, those that are set.
/// </summary>
public class MapNavbarButton : SceneSingleton<MapNavbarButton>
{
	string _screen;
	EventReceiver _receiver;
	System.Action _action;

	NGUIButton Button
	{
		get { return GetComponent<NGUIButton>(); }
	}

	void Start()
	{
		Button.Trigger.Triggered = Clicked;
	}

	public void SetEnabled(bool zEnabled)
	{
		Button.Trigger.triggerEnabled = zEnabled;
		Button.ShowButtonEnabled(zEnabled);
	}

	public void SetTargetsWhenClicked(string zScreen, EventReceiver zReceiver, System.Action zAction)
	{
		_screen = zScreen;
		_receiver = zReceiver;
		_action = zAction;
	}

	void Clicked()
	{
		if (_screen != null)
		{
			SceneSingleton<FrontendScreenController>.Instance.DoTransition(_screen);
		}
		if (_receiver != null)
		{
			_receiver.Trigger();
		}
		if (_action != null)
		{
			_action();
		}
	}
}

/// <summary>
/// The story book: its chapters are timelines below it, by name. Playing one shows it until its
/// timeline ends, then hides it and calls back.
/// </summary>
public class StoryBookController : SceneSingleton<StoryBookController>
{
	public void PlayChapter(string zChapter, System.Action zOnFinished)
	{
		Transform chapter = transform.Find(zChapter);
		if (chapter == null)
		{
			Debug.LogError("StoryBookController: no chapter " + zChapter);
			return;
		}
		Timeline timeline = chapter.GetComponent<Timeline>();
		System.Action finished = null;
		finished = () =>
		{
			timeline.OnFinishedPlaying -= finished;
			chapter.gameObject.SetActive(false);
			if (zOnFinished != null)
			{
				zOnFinished();
			}
		};
		timeline.OnFinishedPlaying += finished;
		chapter.gameObject.SetActive(true);
		timeline.Play();
	}
}
