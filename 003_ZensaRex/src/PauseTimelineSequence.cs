/*
 * When triggered, sets the sequence's paused state to _Pause, so it pauses or resumes the
 * sequence.
 */
using UnityEngine;

public class PauseTimelineSequence : EventReceiver
{
	public TimelineSequence _Sequence;
	public bool _Pause = true;
	
	public override void Trigger()
	{
		_Sequence.Paused = _Pause;
	}
}
