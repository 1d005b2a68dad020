/// <summary>
/// Plays its timeline from the start when triggered.
/// </summary>
public class PlayTimeline : EventReceiver
{
	public Timeline _Timeline;

	public override void Trigger()
	{
		_Timeline.Play();
	}
}
