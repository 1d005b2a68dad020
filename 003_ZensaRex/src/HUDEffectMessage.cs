/*
 * One on-screen message slot: TriggerMessage sets the text and plays the timeline, and Update
 * reports to HUDEffectController, tagged with _WarriorType, on the first frame the timeline has
 * stopped.
 */
using UnityEngine;

public class HUDEffectMessage : MonoBehaviour 
{
	public UILabel _Label;
    public UITexture _Icon;
	public Timeline _Timeline;
	public WarriorType _WarriorType;

	private bool _isPlaying;

	public bool isPlaying
	{
		get
		{
			return _isPlaying;
		}
	}

	// Use this for initialization
	void Start () 
	{
		_isPlaying = false;
	}

	public void TriggerMessage(string zMessage)
	{
		_isPlaying = true;

		_Label.text = zMessage;

		_Timeline.Play();
	}

	void Update()
	{
		if (_isPlaying && !_Timeline.isPlaying)
		{
			_isPlaying = false;

			HUDEffectController.Instance.MessageFinished(_WarriorType);
		}
	}
}
