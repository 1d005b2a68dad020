/*
 * Startup step that fetches A/B test configuration from a remote service, merges the game data of
 * every experiment into one differences dictionary and hands it to ConfigDiffSystem. Start sends a
 * GET with the session token. When a response arrives, Success parses the JSON and, only if that
 * works, writes the raw text to a file in persistent data for later runs. A failed request, a
 * thrown exception or unparseable JSON sends control to FallbackToPreviousConfig, which reloads
 * that file and parses it in backup mode. OnSuccess or OnFailure reports the outcome, so both need
 * subscribers before Start runs, or raising them throws.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using System.IO;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using P31RestKit;

public class ConfigDiffStartupFlowStep : StartupFlowStep
{
	/// <summary>
	/// File name, under Application.persistentDataPath, where the last successfully parsed response
	/// is kept as a fallback.
	/// </summary>
	static string USER_CONFIG_FILENAME = "ABConfig.json";

	public event System.Action OnSuccess;
	public event System.Action OnFailure;

	public void Start()
	{
		Debug.Log("ConfigDiffStartupFlowStep::Start");

		Dictionary<string, string>headers = new Dictionary<string, string>();
		// The service identifies the player by this session token header.
		headers["X-Identity-Session-Token"] = Identity.SessionToken;

		// The path carries the game version as formatted for analytics, so the answer is specific
		// to this version.
		string url = string.Format("/abquery/games/warriors/versions/{0}/", GameConfig.FormattedForAnalytics);
		SimpleStringHttpServiceRequest request = new SimpleStringHttpServiceRequest(GameConfig.ABConfigURL, url, HttpMethod.GET)
		{
			Headers = headers,
			SuccessCallback = Success,
			FailureCallback = Failure,
			FakeResponseDataObject = null,
			SkipSignatureVerificationForThisRequest = true
		};

		// An exception while issuing the request is handled like a failed response: the cached
		// config is used instead.
		try
		{
			request.Request();
		}
		catch(Exception)
		{
			FallbackToPreviousConfig();
		}
	}

	public void OnApplicationPause(bool paused)
	{
	}

	public bool Skip
	{
		get
		{
			return false;
		}
	}

	public string StepID
	{
		get
		{
			return "ConfigDiff";
		}
	}

	public string StatusMessage
	{
		get { return StartupFlowStrings.Instance._GettingABTests.Translate(); }
	}


	void Success(string zTweakJSON)
	{
		Debug.Log("Success::Received ConfigDiff data:: " + zTweakJSON);

		// The response is saved only once it parses; on failure ParseConfig has already fallen
		// back and reported, so nothing more is done here.
		if (!ParseConfig(zTweakJSON, false)) return;
		SaveConfig(zTweakJSON);

		OnSuccess();
	}

	void Failure(ServiceReturnError returnStatus)
	{
		FallbackToPreviousConfig();
	}

	private void FallbackToPreviousConfig()
	{
		// Try to load the old stale config from File
		string oldConfiguration = LoadConfig(Application.persistentDataPath + "/" + USER_CONFIG_FILENAME);
		// No cache file, or a read error, leaves nothing to fall back on, so the step fails.
		if(oldConfiguration == null)
		{
			OnFailure();
			return;
		}
		if (ParseConfig(oldConfiguration, true))
			OnSuccess();
	}

	/// <summary>
	/// Returns true once the differences are handed to ConfigDiffSystem. With parsingBackup false,
	/// a bad response falls back to the cached file; with it true the failure is final, so a
	/// corrupt cache can't loop back into itself.
	/// </summary>
	private bool ParseConfig(string zTweakJSON, bool parsingBackup)
	{
		Dictionary<string, object>differencesDictionary = new Dictionary<string, object>();

		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(zTweakJSON, settings);

		// The as cast yields null when the top-level value doesn't deserialise to a dictionary.
		Dictionary<string, object> zLiveTweaks = reader.Deserialize(typeof(Dictionary<string, object>)) as Dictionary<string, object>;
		if(zLiveTweaks == null)
		{
			Debug.LogError("Couldn't deserialise tweak data into Dictionary!");
			if(parsingBackup)
			{
				OnFailure();
				return false;
			}
			else
			{
				FallbackToPreviousConfig();
				return false;
			}
		}

		if(zLiveTweaks.ContainsKey("stateKey"))
		{
			// Optional; when present the state key is passed to analytics.
			ZensaRexAnalytics.StateKey = (string) zLiveTweaks["stateKey"];
		}
			
		if(zLiveTweaks.ContainsKey("experiments"))
		{
			Debug.Log("...has experiments!");
			// Experiments must arrive as an array of dictionaries; any other shape gives null and
			// is skipped by the check below.
			Dictionary<string, object>[] experiments = zLiveTweaks["experiments"] as Dictionary<string, object>[];
				
			if(experiments != null)
			foreach(Dictionary<string, object> zExperiment in experiments)
			{
				string experimentUUID = zExperiment["experimentUUID"] as string;
				string stateID = zExperiment["stateID"] as string;
				Debug.Log (string.Format("Experiment {0} : {1}", experimentUUID, stateID));

				// Experiments merge in array order, so for the same leaf key a later one wins:
				// gameData {a:1} then {a:2} leaves {a:2}.
				MergeDictionaries(ref differencesDictionary, zExperiment["gameData"] as Dictionary<string,object>);
					
			}
		}

		// Called even when there were no experiments, in which case an empty dictionary is passed.
		ConfigDiffSystem.Instance.SetDifferencesDictionary(differencesDictionary);
		return true;
	}

	void SaveConfig(string jsonString)
	{
		// The raw response is stored, not the merged result, so a fallback parses the experiments
		// again.
		TextWriter tw = new StreamWriter(Application.persistentDataPath + "/" + USER_CONFIG_FILENAME);
		
		try
		{
			tw.Write(jsonString);
			tw.Close();
		}
		catch(Exception)
		{
			OnFailure();
		}
	}

	string LoadConfig(string filepath)
	{
		string loadedString = null;

		if(File.Exists(filepath))
		{
			TextReader tr = new StreamReader(filepath);
		
			try
			{
				loadedString = tr.ReadToEnd();
			}
			catch(Exception)
			{
				Debug.Log("Failed to load config:" + filepath);
			}
			finally
			{
				// Closed in finally so the file handle is released even when reading fails.
				tr.Close();
			}
		}

		return loadedString;
	}

	// Merges changes of zNewDictionary into zOriginalDict
	private void MergeDictionaries(ref Dictionary<string, object> zOriginalDict, Dictionary<string, object> zNewDictionary)
	{
		// Nested dictionaries present on both sides are merged key by key; otherwise the new value
		// replaces the old. E.g. original {ui:{a:1,b:2}} merged with {ui:{b:3}} gives
		// {ui:{a:1,b:3}}.
		if(zNewDictionary == null)
		{
			return;
		}
		
		foreach(KeyValuePair<string, object> zEntry in zNewDictionary)
		{
			// Simple case, the original dictionary doesn't contain the key, ... add it
			if(!zOriginalDict.ContainsKey(zEntry.Key))
			{
				// The value is stored by reference, so a later merge into a nested dictionary
				// changes that experiment's own gameData object.
				zOriginalDict[zEntry.Key] = zEntry.Value; // ... add the new value to the original dictionary
			}
			else // Original dictionary contains the key, ... merge the value
			{
				Dictionary<string, object> originalDictInnerDict = zOriginalDict[zEntry.Key] as Dictionary<string, object>;

				if(originalDictInnerDict == null) // Original entry isn't a dictionary
				{
					zOriginalDict[zEntry.Key] = zEntry.Value; // ... add the new value to the original dictionary
				}
				else // Original entry is also a dictionary
				{
					// An original nested dictionary meeting a non-dictionary value is left
					// unchanged and the conflict is only logged.
					Dictionary<string,object> zInnerDictionary = zEntry.Value as Dictionary<string,object>;
					
					if(zInnerDictionary != null)
					{
						MergeDictionaries(ref originalDictInnerDict, zInnerDictionary);
					}
					else
					{
						Debug.LogError("Can't merge new element, it's not a dictionary : " + zEntry.Key + " : " + zEntry.Value);
					}
				}
			}
		}
		
		return;
	}
}
