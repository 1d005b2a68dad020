using UnityEngine;
using System.Text;
using com.adjust.sdk;

[RequireComponent(typeof(Adjust))]
public class InitialiseAdjust : MonoBehaviour
{
	void Awake()
	{
		// Make this persistent
		DontDestroyOnLoad (gameObject);

		// Get your app token in your Adjust panel https://adjust.com.
		string appToken = "YOUR_ADJUST_APP_TOKEN";

		AdjustEnvironment environment = AdjustEnvironment.Production;
		AdjustLogLevel logLevel = AdjustLogLevel.Assert;

		// Create an adjust config instance. Recommended environment parameter values are: 
		// - Adjust.EnvironmentSandbox, when you are testing, 
		// - Adjust.EnvironmentProduction, when you are on live build
		AdjustConfig adjustConfig = new AdjustConfig(appToken, environment);

		// Change this to Adjust.LogLevelSuppress to disable logs completely in the release build
		adjustConfig.setLogLevel(logLevel); 

		// Set event buffering to true if you want to send events in intervals of one minute.
		adjustConfig.setEventBufferingEnabled(false);

		// To finalize your config object set up you set a delegate for the attribution data.
		adjustConfig.setAttributionChangedDelegate(responseDelegate, "Adjust");

		// Start adjust.
		Adjust.start(adjustConfig);
	}

	void responseDelegate(AdjustAttribution responseData) 
	{
		string trackerName = string.Empty;
		if (responseData.trackerName != null) 
		{
			trackerName = responseData.trackerName;
		}

		string trackerToken = string.Empty;
		if (responseData.trackerToken != null) 
		{
			trackerToken = responseData.trackerToken;
		}

		string networkName = string.Empty;
		if (responseData.network != null) 
		{
			networkName = responseData.network;
		}

		string campaignName = string.Empty;
		if (responseData.campaign != null) 
		{
			campaignName = responseData.campaign;
		}

		string adgroupName = string.Empty;
		if (responseData.adgroup != null) 
		{
			adgroupName = responseData.adgroup;
		}

		string creativeName = string.Empty;
		if (responseData.creative != null) 
		{
			creativeName = responseData.creative;
		}

		StringBuilder builder = new StringBuilder ();

		builder.AppendLine ("Ajust : Attribution changed!");
		builder.AppendLine ("Ajust :   trackerName " + trackerName);
		builder.AppendLine ("Ajust :   trackerToken " + trackerToken);
		builder.AppendLine ("Ajust :   network " + networkName);
		builder.AppendLine ("Ajust :   campaign " + campaignName);
		builder.AppendLine ("Ajust :   adgroup " + adgroupName);
		builder.AppendLine ("Ajust :   creative " + creativeName);

		Debug.Log (builder.ToString ());

		bool isFirstInstall = PlayerPrefs.GetInt ("FirstInstall", 0) == 0;

		WA.affiliate_source(trackerToken, trackerName, networkName, isFirstInstall, campaignName, adgroupName, creativeName, null);

		// Mark that the app has now been installed for at least one session
		if (isFirstInstall)
		{
			PlayerPrefs.SetInt ("FirstInstall", 1);
			PlayerPrefs.Save ();
		}
	}
}
