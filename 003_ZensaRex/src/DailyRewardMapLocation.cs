/*
 * Daily reward spot on the map that reports the Story type; pressing its button selects it on the
 * map screen, and the button is disabled while the location is locked or complete.
 */
using UnityEngine;

public class DailyRewardMapLocation : MapLocation {

    private NGUIButton _button;

    public override LocationType GetLocationType()
    {
        return LocationType.Story;
    }

	void Start ()
	{
	    _button = GetComponentInChildren<NGUIButton>();
        _button.Trigger.Triggered += ButtonPressed;
	}

    public override void InitialiseVisuals()
    {
        base.InitialiseVisuals();
    }

    void ButtonPressed()
    {
        MapScreen.LocationSelected(this);
    }

    protected override void LateUpdate() 
	{
        if (Locked || Complete)
        {
            _button.Trigger.triggerEnabled = false;
        }
	}
}
