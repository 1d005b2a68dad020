/*
 * Gifting spot on the map that is always shown as unlocked and reports the Gifting type; pressing
 * its button selects it on the map screen.
 */
using UnityEngine;

public class GiftingMapLocation : MapLocation {

	public int _MatchIndex;

    private NGUIButton _button;
	    
    public override LocationType GetLocationType()
    {
        return LocationType.Gifting;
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
        MapScreen.LocationSelected(this);
    }
}
