/*
 * On Trigger, clears health-bar ghosting for the last Normal-announced warrior when
 * _ClearGhostingFromHealthBar is set.
 */
using UnityEngine;

public class DamageAnnouncementEvents : EventReceiver 
{
	public bool _ClearGhostingFromHealthBar;

	public override void Trigger()
	{
		if (_ClearGhostingFromHealthBar)
		{
			DamageAnnouncement.Instance.ClearGhostingFromHealthBar();
		}
	}
}
