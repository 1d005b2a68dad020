/*
 * Asset that holds a minimum and a maximum set of opponent fight settings.
 */
using UnityEngine;

public class OpponentFightSettingsSnapShot : ScriptableObject
{
	public OpponentFightSettings _Min;
	public OpponentFightSettings _Max;
}
