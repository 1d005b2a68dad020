/*
 * On Trigger, shows the translated message through SpecialAnnouncement unless _ShowMessage is
 * turned off.
 */
using UnityEngine;

public class SpecialAnnouncementEvents : EventReceiver 
{
	public TranslatableString _Message;

	public bool _ShowMessage = true;
	
	public override void Trigger()
	{
		if (_ShowMessage)
		{
			SpecialAnnouncement.Instance.Show(_Message.Translate());
		}
	}
}
