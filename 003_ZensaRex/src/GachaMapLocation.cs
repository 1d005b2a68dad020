/*
 * Gacha spot on the map that is always shown as unlocked; pressing its button switches the front
 * end to the Gacha screen instead of selecting the location.
 */
using UnityEngine;

public class GachaMapLocation : MapLocation {

	public int _MatchIndex;

    private NGUIButton _button;
	    
    public override LocationType GetLocationType()
    {
        return LocationType.Gacha;
    }

	void Start ()
	{
	    _button = GetComponentInChildren<NGUIButton>();
        _button.Trigger.Triggered += ButtonPressed;
	}

	public override void InitialiseVisuals()
	{
        CurrentState = State.UNLOCKED;
        base.InitialiseVisuals();
	}
    
    private void ButtonPressed()
    {
        SceneSingleton<FrontendScreenController>.Instance.DoTransition("Gacha");
    }
}
