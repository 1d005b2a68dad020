using UnityEngine;

/// <summary>
/// The screen that logs the player in with Facebook.
/// </summary>
public class InteractiveFacebookLoginScreen : MonoBehaviour
{
	public bool LastLoginFailed { get; private set; }

	public void TriggerFacebookLogin()
	{
		FB.Login("public_profile,user_friends", LoginCallback);
	}

	void LoginCallback(FBResult zResult)
	{
		LastLoginFailed = !string.IsNullOrEmpty(zResult.Error);
		if (LastLoginFailed)
		{
			Debug.Log("Facebook login failed: " + zResult.Error);
			return;
		}
		Debug.Log("Facebook login succeeded");
	}
}
