/*
 * Starts the assigned timeline sequence whenever this event receiver is triggered.
 */
using UnityEngine;

public class PlayTimelineSequence : EventReceiver 
{
	public TimelineSequence _sequence;

	public override void Trigger()
	{
		_sequence.Play();
	}
}
