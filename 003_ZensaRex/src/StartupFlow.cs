using UnityEngine;

/// <summary>
/// The game's start: runs the startup steps in order (the config diff), loads the save game, then
/// stays to send the queued analytics each frame.
/// </summary>
public class StartupFlow : MonoBehaviour
{
	public bool Complete { get; private set; }
	public bool Failed { get; private set; }

	void Start()
	{
		ConfigDiffStartupFlowStep configDiff = gameObject.AddComponent<ConfigDiffStartupFlowStep>();
		if (configDiff.Skip)
		{
			Finish();
			return;
		}

		Debug.Log("Startup: " + configDiff.StepID + " - " + configDiff.StatusMessage);
		configDiff.OnSuccess += Finish;
		configDiff.OnFailure += () =>
		{
			Failed = true;
			Debug.LogError("Startup: step " + configDiff.StepID + " failed");
		};
	}

	void Finish()
	{
		SaveGame.Instance.LoadAllGameData();
		Complete = true;
		Debug.Log("Startup: complete");
	}

	void Update()
	{
		WA.Queue.Pump();
	}
}
