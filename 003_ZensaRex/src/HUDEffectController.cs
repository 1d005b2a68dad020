/*
 * Holds a static handle to the most recently awoken instance. Each message, and each finished
 * notice, goes to the player system for Local warriors and to the opponent system for every other
 * type.
 */
using UnityEngine;

public class HUDEffectController : MonoBehaviour 
{
	private static HUDEffectController _instance = null;
	public static HUDEffectController Instance { get { return _instance; } }

	public HUDEffectMessageSystem _PlayerMessageSystem;
	public HUDEffectMessageSystem _OpponentMessageSystem;

	public bool _DebugMessage = false;

	// Use this for initialization
	void Awake () 
	{
		_instance = this;
	}

    public void TriggerMessage(WarriorType zWarriorType, string zMessage, Trinket zTrinket)
    {
        if (zWarriorType == WarriorType.Local)
		{
            _PlayerMessageSystem.TriggerMessage(zMessage, zTrinket);
		}
		else
		{
            _OpponentMessageSystem.TriggerMessage(zMessage, zTrinket);
		}
	}

	/// <summary>
	/// Called by HUDEffectMessage when its timeline stops, so the matching system can free a slot
	/// and show its next queued message.
	/// </summary>
	public void MessageFinished(WarriorType zWarriorType)
	{
		if (zWarriorType == WarriorType.Local)
		{
			_PlayerMessageSystem.MessageFinished();
		}
		else
		{
			_OpponentMessageSystem.MessageFinished();
		}
	}
}
