/*
 * Shows the restart button as disabled for Tower and PVP fights, checked only once in Awake.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
	public NGUIButton _RestartButton;

	void Awake()
	{
		if( FightInfo.LocationType == MapLocation.LocationType.Tower || FightInfo.LocationType == MapLocation.LocationType.PVP )
		{
			_RestartButton.ShowButtonEnabled( false );
		}
	}
}
