using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// The player's save game: every registered system writes its part into one SaveGameData, kept as
/// JSON in the player's folder and, when asked, sent to the game server. Loading hands each system
/// its part; a system with nothing saved is reset. In simulation mode nothing is saved.
/// </summary>
public class SaveGame
{
	public const string FileName = "SaveGame.json";

	static SaveGame _instance;
	public static SaveGame Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SaveGame();
				_instance.RegisterSystem("PlayerStats", PlayerStats.Instance);
				_instance.RegisterSystem("Tutorial", TutorialSaveGame.Instance);
				_instance.RegisterSystem("Map", MapSaveGame.Instance);
				_instance.RegisterSystem("Consumables", ConsumablesSaveGame.Instance);
				_instance.RegisterSystem("WarriorCollection", WarriorCollectionSaveGame.Instance);
			}
			return _instance;
		}
	}

	public static bool SimulationMode { get; set; }

	readonly Dictionary<string, ISaveable> _systems = new Dictionary<string, ISaveable>();
	/// <summary>
	/// A save was kept here only, so the server's copy is behind.
	/// </summary>
	bool _serverBehind;

	public bool IsSaveInProgress { get; private set; }
	public bool DidLastServerSaveSucceed { get; private set; }
	public ServiceReturnError LastServerSaveError { get; private set; }

	static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, FileName); }
	}

	public void RegisterSystem(string zName, ISaveable zSystem)
	{
		_systems[zName] = zSystem;
		zSystem.InitialiseSaveable();
	}

	/// <summary>
	/// Saves when a system's data changed, or always when forced, and sends the save to the game
	/// server unless zToServer is false; the next save to the server catches it up. Saves here always finish before this returns, so
	/// zImmediately changes nothing.
	/// </summary>
	public void SaveAllGameData(bool zForce = false, bool zImmediately = false, bool zToServer = true)
	{
		if (SimulationMode)
		{
			return;
		}
		bool changed = zForce || (zToServer && _serverBehind);
		foreach (ISaveable system in _systems.Values)
		{
			changed |= system.GameDataChanged;
		}
		if (!changed)
		{
			return;
		}
		_serverBehind = !zToServer;

		SaveGameData data = new SaveGameData();
		foreach (KeyValuePair<string, ISaveable> system in _systems)
		{
			try
			{
				system.Value.SaveGameData(data);
				system.Value.GameDataChanged = false;
			}
			catch (Exception e)
			{
				Debug.LogError("SaveGame: " + system.Key + " could not be saved: " + e.Message);
			}
		}

		StringBuilder json = new StringBuilder();
		JsonWriterSettings settings = new JsonWriterSettings();
		settings.AddTypeConverter(new VectorConverter());
		settings.AddTypeConverter(new ObscuredConverter());
		new JsonWriter(json, settings).Write(data);
		File.WriteAllText(FilePath, json.ToString());

		if (zToServer)
		{
			SendToServer(json.ToString());
		}
	}

	void SendToServer(string zJson)
	{
		IsSaveInProgress = true;
		new SimpleStringHttpServiceRequest("/battle-braves/save/", HttpMethod.POST)
		{
			DataString = zJson,
			SuccessCallback = response =>
			{
				DidLastServerSaveSucceed = true;
				IsSaveInProgress = false;
			},
			FailureCallback = error =>
			{
				DidLastServerSaveSucceed = false;
				LastServerSaveError = error;
				IsSaveInProgress = false;
			}
		}.Request();
	}

	/// <summary>
	/// Hands each system its part of the saved game and lets it migrate; a system with no save, or
	/// that can't read its part, starts afresh.
	/// </summary>
	public void LoadAllGameData()
	{
		SaveGameData data = null;
		if (File.Exists(FilePath))
		{
			data = new JsonReader(File.ReadAllText(FilePath), new JsonReaderSettings()).Deserialize(typeof(SaveGameData)) as SaveGameData;
		}
		foreach (KeyValuePair<string, ISaveable> system in _systems)
		{
			bool loaded = false;
			try
			{
				loaded = data != null && system.Value.LoadGameData(data);
			}
			catch (Exception e)
			{
				Debug.LogError("SaveGame: " + system.Key + " could not be loaded: " + e.Message);
			}
			if (!loaded)
			{
				system.Value.ResetGameData();
			}
			system.Value.MigrateSaveGame();
		}
	}
}
