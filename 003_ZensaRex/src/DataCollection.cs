/*
 * Collects battle log text in shared static state. Strings added before any round starts go into a
 * header list, and later strings go into the messages of the round begun most recently.
 * EndDataCollection either serialises everything as compact JSON and POSTs it to the server, or
 * prints the header and each round, with indented messages, to the console. BeginDataCollection
 * resets the state, while BeginRound and AddString start collection on their own if it was never
 * begun.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using System;
using System.Text;


public class DataCollection
{
	[Serializable]
	private class Round
	{
		public string _Title;

		public List<string> _Messages;

		public Round():this("NewRound")
		{
		}

		public Round(string zTitle)
		{
			_Title = zTitle;
			_Messages = new List<string>();
		}
	}

	[Serializable]
	private class BattleData
	{
		public List<string> _header;

		public List<Round> _rounds;

		/// <summary>
		/// Filled in when the object is built, so each log records the device it came from.
		/// </summary>
		public string _deviceId = SystemInfo.deviceName;

		public BattleData ()
		{
			_header = new List<string>();
			_rounds = new List<Round>();
		}
	}

	public enum eDestination
	{
		SERVER,
		LOCAL_DISK,
		EDITOR_LOG
	}
	
	private static BattleData _battleData = null;
	private static Round _currentRound;

	public static void BeginDataCollection()
	{
		_battleData = new BattleData();
		// With no current round, later AddString calls write to the header until BeginRound is
		// called.
		_currentRound = null;
	}

	public static void EndDataCollection(eDestination zDestination = eDestination.EDITOR_LOG)
	{
		// With no prior Begin, BeginRound or AddString call there is nothing to output. The data
		// is not cleared afterwards, so a second call outputs the same log again.
		if (_battleData == null)
		{
			return;
		}

		StringBuilder sb = new StringBuilder();
		JsonWriterSettings writerSettings = new JsonWriterSettings();
		writerSettings.PrettyPrint = false;

		JsonWriter writer = null;

		switch(zDestination)
		{
		case eDestination.SERVER:
		writer = new JsonWriter(sb, writerSettings);
		writer.Write(_battleData);

		var request = new HttpServiceRequest("/battle-braves/admin/fightlogs/", HttpMethod.POST)
			{
				DataString = sb.ToString(),
				SuccessCallback = () => {Debug.Log("Successfully saved fight log");},
				FailureCallback = (err) => { Debug.LogError("Failed to save fight log due to error " + err); } 
			} ;

		request.Request();

		break;
		case eDestination.EDITOR_LOG:
		Console.WriteLine("\nCollected Data:-");

		//Header!
		foreach (string st in _battleData._header)
		{
			Console.WriteLine(st);
		}

		foreach (Round round in _battleData._rounds)
		{
			Console.WriteLine(round._Title);
						
			foreach (string st in round._Messages)
			{
				Console.WriteLine("    " + st);	
			}
		}

		Console.WriteLine(string.Empty);
		break;
	}


	}

	public static void BeginRound(string zTitle = null)
	{
		if (_battleData == null)
		{
			BeginDataCollection();
		}

		if (string.IsNullOrEmpty(zTitle))
		{
			// A null or empty title becomes "Round N", where N is one more than the rounds already
			// stored, so the third round is titled "Round 3".
			zTitle = "Round " + (_battleData._rounds.Count + 1);
		}

		_currentRound = new Round(zTitle);
		_battleData._rounds.Add(_currentRound);
	}

	public static void AddString(string zString)
	{
		if (_battleData == null)
		{
			BeginDataCollection();
		}

		if (_currentRound == null)
		{
			// Strings added before the first BeginRound land in the header.
			_battleData._header.Add(zString);
		}
		else
		{
			_currentRound._Messages.Add(zString);
		}
	}
}
