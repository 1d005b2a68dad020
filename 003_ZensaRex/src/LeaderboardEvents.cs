/*
 * When triggered with _RefreshMetaData set, asks Leaderboards to refresh its metadata; otherwise
 * does nothing.
 */
using P31;

public class LeaderboardEvents : EventReceiver
{
	public bool _RefreshMetaData = false;
	
	public override void Trigger ()
	{
		if (_RefreshMetaData)
		{
			Leaderboards.Instance.RefreshMetaData();
		}
	}
}
