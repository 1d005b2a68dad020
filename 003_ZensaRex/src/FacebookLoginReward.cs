/*
 * When triggered, grants the Facebook login gem reward, marks the tutorial sign-up step seen if
 * that sequence is active, and saves all game data.
 */
using UnityEngine;

public class FacebookLoginReward : EventReceiver
{
	override public void Trigger()
	{
		PlayerStats.Instance.AddGems(World.Instance.FacebookLoginReward, "facebook_login_reward", string.Empty, false);
		if (TutorialSaveGame.Instance.IsOnTutorialSequence("SEQUENCE14"))
		{
			TutorialSaveGame.Instance.PartSeen("SEQUENCE14", "SignUpForFacebook");
		}
		SaveGame.Instance.SaveAllGameData();

	}
}
