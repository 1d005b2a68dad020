/*
 * Gate spot on the map whose state comes from the saved story progress for its node, and whose
 * button either plays a story chapter once or selects the gate on the map screen. The two "just"
 * states record a flag in MapSaveGame when set, so later initialisations land on UNLOCKED or
 * COMPLETE instead.
 */
using UnityEngine;

public class GateMapLocation : MapLocation {

    private NGUIButton _button;
	
	public GateQuestNodeData _GateNodeData;
	
    public override LocationType GetLocationType()
    {
        return LocationType.Gate;
    }

	void Start ()
	{
	    _button = GetComponentInChildren<NGUIButton>();
        _button.Trigger.Triggered += ButtonPressed;
	}

	public override void InitialiseVisuals()
	{
        // Checks run in order, and the first that matches sets the state. LOCKED remains if none
        // match. A gate shown as unlocked stays unlocked until it is complete.
        CurrentState = State.LOCKED;
        if (MapSaveGame.Instance.IsStoryMatchShownAsUnlocked(Map._MapIndex, _GateNodeData._Id) && !MapSaveGame.Instance.IsStoryMatchComplete(Map._MapIndex, _GateNodeData._Id))
        {
            CurrentState = State.UNLOCKED;
        }
        else if (MapSaveGame.Instance.IsStoryMatchShownAsComplete(Map._MapIndex, _GateNodeData._Id))
        {
            CurrentState = State.COMPLETE;
        }
        else if (MapSaveGame.Instance.IsStoryMatchComplete(Map._MapIndex, _GateNodeData._Id))
        {
            // A chapter set to play on completion is handed to the map screen at the moment the
            // gate first shows as complete.
            if (_GateNodeData._StoryTrigger._PlayChapter && _GateNodeData._StoryTrigger._Type == eStoryBookTriggerType.LocationCompleted)
            {
                global::MapScreen.Instance.CurrentStoryBookTrigger = _GateNodeData._StoryTrigger;	
            }
            CurrentState = State.JUST_COMPLETE;
            MapSaveGame.Instance.StoryMatchShowAsCompleted(Map._MapIndex, _GateNodeData._Id);
            // Only this completion branch saves the game data; the unlock branch below records its
            // flag without saving.
            SaveGame.Instance.SaveAllGameData();
        }
        else if (MapSaveGame.Instance.IsStoryMatchComplete(Map._MapIndex, _GateNodeData._ParentId))
        {
            CurrentState = State.JUST_UNLOCKED;
            MapSaveGame.Instance.StoryMatchShowAsUnlocked(Map._MapIndex, _GateNodeData._Id);
        }
            
        base.InitialiseVisuals();
	}

    void ButtonPressed()
    {
    	// The analytics name is the button's name, an underscore and the gate id.
    	WA.ui_clicked(SingletonAsset<ButtonNames>.Instance.GetName(_button._AnalyticsID) + "_" +  _GateNodeData._Id);
        if(_GateNodeData._StoryTrigger._PlayChapter && _GateNodeData._StoryTrigger._Type == eStoryBookTriggerType.LocationClicked && !MapSaveGame.Instance.HasGateBeenPressed(Map._MapIndex, _GateNodeData._Id))
        {
            MapSaveGame.Instance.GatePressed(Map._MapIndex, _GateNodeData._Id, true);
            // The chapter gets this method as its callback; on that second run the pressed flag is
            // set, so it falls through to selecting the location.
            StoryBookController.Instance.PlayChapter(_GateNodeData._StoryTrigger._Chapter, ButtonPressed);
        }
        else
        {
            MapScreen.LocationSelected(this);
        }
    }
	
    protected override void LateUpdate() 
	{
        base.LateUpdate();
        if (Locked || Complete)
        {
            _button.Trigger.triggerEnabled = false;
        }
	}
}
