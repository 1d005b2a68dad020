/*
 * Side bar whose close button closes the map popup, passing true.
 */
using UnityEngine;

public class EventsMapLocationSideBar : MapLocationSideBar
{
    public NGUIButton _CloseButton;
    
    void Awake()
    {
        _CloseButton.Trigger.Triggered = ()=>
        {
            MapScreen.Instance.ClosePopup(true);
        };
    }
}
