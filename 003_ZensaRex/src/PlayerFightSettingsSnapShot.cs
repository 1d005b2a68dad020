/*
 * A ScriptableObject asset that holds one PlayerFightSettings value.
 */
using UnityEngine;

public class PlayerFightSettingsSnapShot : ScriptableObject 
{
    public PlayerFightSettings _PlayerFightSettings;
}
