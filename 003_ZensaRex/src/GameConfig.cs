/*
 * Supplies build and service settings read on demand from text resources: version, build time,
 * build number, three server addresses, and four platform-specific ID and key strings. Each public
 * getter checks only its own backing field. When that field is null or empty, the getter runs
 * LoadAndParseVersionAndBuildTime, which fills all ten fields at once. So the first read of any
 * property loads everything, and later reads of the others return the stored values. A missing or
 * empty resource falls back to its DEFAULT constant.
 */
using UnityEngine;

public class GameConfig
{
	private static readonly string 	DEFAULT_VERSION = "1.11.1"; //So that I don't have to change it all over the program for small changes, I'm just going to add it to the version/built file.
	private static readonly string 	DEFAULT_BUILD_TIME = "???";
	private static readonly string 	DEFAULT_TEAMCITY_BUILD_NUMBER = "???";
	private static readonly string 	DEFAULT_GAMESERVER_URL = "http://gameserver-int.example/";
	private static readonly string 	DEFAULT_EVENTING_URL = "http://ab-int.example/";
	private static readonly string 	DEFAULT_ABCONFIG_URL = "http://ab-int.example/";
	private static readonly string 	DEFAULT_TAPJOY_ANDROID_APP_ID = "YOUR_TAPJOY_ANDROID_APP_ID";
	private static readonly string 	DEFAULT_TAPJOY_ANDROID_APP_SECRET_KEY = "YOUR_TAPJOY_ANDROID_APP_SECRET_KEY";
	private static readonly string	DEFAULT_TAPJOY_ANDROID_SOCIAL_CURRENCY_ID = "YOUR_TAPJOY_ANDROID_CURRENCY_ID";
	private static readonly string	DEFAULT_TAPJOY_ANDROID_HARD_CURRENCY_ID = "YOUR_TAPJOY_ANDROID_CURRENCY_ID";
	private static readonly string	DEFAULT_TAPJOY_IOS_APP_ID = "YOUR_TAPJOY_IOS_APP_ID";
	private static readonly string	DEFAULT_TAPJOY_IOS_APP_SECRET_KEY = "YOUR_TAPJOY_IOS_APP_SECRET_KEY";
	private static readonly string	DEFAULT_TAPJOY_IOS_SOCIAL_CURRENCY_ID = "YOUR_TAPJOY_IOS_SOCIAL_CURRENCY_ID";
	private static readonly string	DEFAULT_TAPJOY_IOS_HARD_CURRENCY_ID = "YOUR_TAPJOY_IOS_HARD_CURRENCY_ID";
	
	/// <summary>
	/// Each field is null until the first load, and every getter treats null or empty as not yet
	/// loaded.
	/// </summary>
	private static string _versionString;
	private static string _buildTimeString;
	private static string _teamCityBuildNumberString;
	private static string _gameServerUrl;
	private static string _eventingUrl;
	private static string _aBConfigURL;
	private static string _tapjoyAppID;
	private static string _tapjoyAppSecretKey;
	private static string _tapjoySocialCurrencyID;
	private static string _tapjoyHardCurrencyID;

	/// <summary>
	/// Each resource is loaded on its own, so a missing file affects only its own fields. No block
	/// reads another block's result, so their order does not matter.
	/// </summary>
	private static void LoadAndParseVersionAndBuildTime()
	{
		TextAsset versionFile = Resources.Load( "VersionAndBuildTimestamp", typeof(TextAsset) ) as TextAsset;
		// Unity's implicit Object bool test rejects a null load result, and IsNullOrEmpty rejects
		// an empty file. Both cases fall back to the defaults.
		if( versionFile && !string.IsNullOrEmpty( versionFile.text ) )
		{
			Debug.LogWarning( "Loaded version string from VersionAndBuildTimestamp.txt file as " + versionFile.text );
			
			// Line one is the version and line two the build time, so "2.0\nbuild7" gives version
			// "2.0" and build time "build7". A one-line file keeps the default build time, and any
			// lines past the second are ignored.
			var lines = versionFile.text.Split( '\n' );
			_versionString = lines[ 0 ];
			_buildTimeString = lines.Length > 1 ? lines[ 1 ] : DEFAULT_BUILD_TIME;
		}
		else
		{
			_versionString = DEFAULT_VERSION;
			_buildTimeString = DEFAULT_BUILD_TIME;
		}
		
		// teamcity build number
		versionFile = Resources.Load( "CISystemBuildNumber", typeof(TextAsset) ) as TextAsset;
		if( versionFile && !string.IsNullOrEmpty( versionFile.text ) )
		{
			Debug.LogWarning( "Loaded version string from CISystemBuildNumber.txt file as " + versionFile.text );
			
			// Unlike the values below, this text is stored without trimming, so a trailing newline
			// stays in the build number.
			_teamCityBuildNumberString = versionFile.text;
		}	
		else
		{
			_teamCityBuildNumberString = DEFAULT_TEAMCITY_BUILD_NUMBER;
		}

		// the game server url
		versionFile = Resources.Load( "GameServerUrl", typeof(TextAsset) ) as TextAsset;
		if( versionFile && !string.IsNullOrEmpty( versionFile.text ) )
		{
			Debug.LogWarning( "Loaded version string from GameServerUrl.txt file as " + versionFile.text );
			// TrimEnd removes every trailing newline character but no other whitespace.
			_gameServerUrl = versionFile.text.TrimEnd('\n');
		}	
		else
		{
			_gameServerUrl = DEFAULT_GAMESERVER_URL;
		}

		// the abconfig url
		versionFile = Resources.Load( "ABConfigURL", typeof(TextAsset) ) as TextAsset;
		if( versionFile && !string.IsNullOrEmpty( versionFile.text ) )
		{
			Debug.LogWarning( "Loaded version string from ABConfigURL.txt file as " + versionFile.text );
			_aBConfigURL = versionFile.text.TrimEnd('\n');
		}	
		else
		{
			_aBConfigURL = DEFAULT_ABCONFIG_URL;
		}

		// the eventing url
		versionFile = Resources.Load( "EventingURL", typeof(TextAsset) ) as TextAsset;
		if( versionFile && !string.IsNullOrEmpty( versionFile.text ) )
		{
			Debug.LogWarning( "Loaded version string from EventingURL.txt file as " + versionFile.text );
			_eventingUrl = versionFile.text.TrimEnd('\n');
		}	
		else
		{
			_eventingUrl = DEFAULT_EVENTING_URL;
		}

		// the tapjoy app id
		versionFile = Resources.Load( "TapjoyAppID", typeof( TextAsset ) ) as TextAsset;
		if( versionFile && !string.IsNullOrEmpty( versionFile.text ) )
		{
			Debug.LogWarning( "Loaded version string from TapjoyAppID.txt file as " + versionFile.text );
			_tapjoyAppID = versionFile.text.TrimEnd('\n');
		}
		else if( Application.platform == RuntimePlatform.Android )
		{
			_tapjoyAppID = DEFAULT_TAPJOY_ANDROID_APP_ID;
		}
		else
		{
			_tapjoyAppID = DEFAULT_TAPJOY_IOS_APP_ID;
		}

		// the tapjoy app secret key
		versionFile = Resources.Load( "TapjoyAppSecretKey", typeof( TextAsset ) ) as TextAsset;
		if( versionFile && !string.IsNullOrEmpty( versionFile.text ) )
		{
			// This log line leaves out the loaded text, unlike the other blocks.
			Debug.LogWarning( "Loaded version string from TapjoyAppSecretKey.txt file" );
			_tapjoyAppSecretKey = versionFile.text.TrimEnd('\n');
		}
		else if( Application.platform == RuntimePlatform.Android )
		{
			_tapjoyAppSecretKey = DEFAULT_TAPJOY_ANDROID_APP_SECRET_KEY;
		}
		else
		{
			_tapjoyAppSecretKey = DEFAULT_TAPJOY_IOS_APP_SECRET_KEY;
		}

		// the tapjoy social currency id
		versionFile = Resources.Load( "TapjoySocialCurrencyID", typeof( TextAsset ) ) as TextAsset;
		if( versionFile && !string.IsNullOrEmpty( versionFile.text ) )
		{
			Debug.LogWarning( "Loaded version string from TapjoySocialCurrencyID.txt file as " + versionFile.text );
			_tapjoySocialCurrencyID = versionFile.text.TrimEnd('\n');
		}
		else if( Application.platform == RuntimePlatform.Android )
		{
			_tapjoySocialCurrencyID = DEFAULT_TAPJOY_ANDROID_SOCIAL_CURRENCY_ID;
		}
		else
		{
			_tapjoySocialCurrencyID = DEFAULT_TAPJOY_IOS_SOCIAL_CURRENCY_ID;
		}

		// the tapjoy hard currency id
		versionFile = Resources.Load( "TapjoyHardCurrencyID", typeof( TextAsset ) ) as TextAsset;
		if( versionFile && !string.IsNullOrEmpty( versionFile.text ) )
		{
			Debug.LogWarning( "Loaded version string from TapjoyHardCurrencyID.txt file as " + versionFile.text );
			_tapjoyHardCurrencyID = versionFile.text.TrimEnd('\n');
		}
		else if( Application.platform == RuntimePlatform.Android )
		{
			_tapjoyHardCurrencyID = DEFAULT_TAPJOY_ANDROID_HARD_CURRENCY_ID;
		}
		else
		{
			_tapjoyHardCurrencyID = DEFAULT_TAPJOY_IOS_HARD_CURRENCY_ID;
		}

	}
	
	public static string FormattedForAnalytics
	{
		// Joins the client type and the version with a dash, so a version of "2.0" gives
		// "and-2.0".
		get { return ClientType + "-" + VersionString; }
	}
	
	public static string ClientType
	{
		// This value is fixed and does not depend on Application.platform.
		get { return "and"; }
	}
	
	public static string VersionString
	{
		get 
		{
			// If the load leaves this field empty, every read repeats the whole load. A version
			// file that starts with a newline does this, because its first line is empty.
			if( string.IsNullOrEmpty( _versionString ) )
			{
				LoadAndParseVersionAndBuildTime();
			}
			return _versionString;
		}
	}

	/// <summary>
	/// A version file whose second line is empty, such as "2.0\n", leaves the build time empty, so
	/// every read of it reloads all fields.
	/// </summary>
	public static string BuildTime
	{
		get 
		{
			if( string.IsNullOrEmpty( _buildTimeString ) )
			{
				LoadAndParseVersionAndBuildTime();
			}
			return _buildTimeString;
		}
	}
	
	public static string TeamCityBuildNumber
	{
		get 
		{
			if( string.IsNullOrEmpty( _teamCityBuildNumberString ) )
			{
				LoadAndParseVersionAndBuildTime();
			}
			return _teamCityBuildNumberString;
		}
	}

	public static string GameServerURL
	{
		get 
		{
			// A URL resource made only of newlines trims to empty, which makes each read reload
			// all fields.
			if( string.IsNullOrEmpty( _gameServerUrl ) )
			{
				LoadAndParseVersionAndBuildTime();
			}
			return _gameServerUrl;
		}
	}

	public static string EventingURL
	{
		get
		{
			if( string.IsNullOrEmpty( _eventingUrl ) )
			{
				LoadAndParseVersionAndBuildTime();
			}
			return _eventingUrl;
		}
	}

	public static string ABConfigURL
	{
		get
		{
			if( string.IsNullOrEmpty( _aBConfigURL ) )
			{
				LoadAndParseVersionAndBuildTime();
			}
			return _aBConfigURL;
		}
	}

	/// <summary>
	/// This getter triggers the same full load as the other getters, not a lookup of the ID alone.
	/// </summary>
	public static string TapjoyAppID
	{
		get
		{
			if( string.IsNullOrEmpty( _tapjoyAppID ) )
			{
				LoadAndParseVersionAndBuildTime();
			}
			return _tapjoyAppID;
		}
	}

	public static string TapjoyAppSecretKey
	{
		get
		{
			if( string.IsNullOrEmpty( _tapjoyAppSecretKey ) )
			{
				LoadAndParseVersionAndBuildTime();
			}
			return _tapjoyAppSecretKey;
		}
	}

	public static string TapjoySocialCurrencyID
	{
		get
		{
			if( string.IsNullOrEmpty( _tapjoySocialCurrencyID ) )
			{
				LoadAndParseVersionAndBuildTime();
			}
			return _tapjoySocialCurrencyID;
		}
	}

	public static string TapjoyHardCurrencyID
	{
		get
		{
			if( string.IsNullOrEmpty( _tapjoyHardCurrencyID ) )
			{
				LoadAndParseVersionAndBuildTime();
			}
			return _tapjoyHardCurrencyID;
		}
	}
}
