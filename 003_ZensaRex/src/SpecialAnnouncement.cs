/*
 * Plays the announcement timeline and sets its label to the given text.
 */
using UnityEngine;

public class SpecialAnnouncement : SceneSingleton<SpecialAnnouncement> 
{
	public UILabel _Text;
	public Timeline _ShowAnnouncementTimeline;
	
	public void Show(string text)
	{
		_ShowAnnouncementTimeline.Play();

		_Text.text = text;
	}
}
