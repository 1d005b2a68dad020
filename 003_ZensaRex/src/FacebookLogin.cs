/*
 * When triggered, starts the Facebook login on the shared interactive login screen.
 */
using UnityEngine;

public class FacebookLogin : EventReceiver
{
	override public void Trigger()
	{
		PrefabSingleton<InteractiveFacebookLoginScreen>.Instance.TriggerFacebookLogin();
	}
}
