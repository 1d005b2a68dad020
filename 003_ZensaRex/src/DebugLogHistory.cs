using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every log the game writes, kept as history items with their type and stack, from the moment
/// the history is first used. Logs can arrive from any thread.
/// </summary>
public class DebugLogHistory
{
	static DebugLogHistory _instance;
	public static DebugLogHistory Instance
	{
		get { return _instance ?? (_instance = new DebugLogHistory()); }
	}

	readonly List<LogHistoryItem> _items = new List<LogHistoryItem>();

	DebugLogHistory()
	{
		LogHandler.RegisterLogCallback(HandleLog);
	}

	/// <summary>
	/// A copy, so it can be read while logs arrive.
	/// </summary>
	public List<LogHistoryItem> Items
	{
		get { lock (_items) return new List<LogHistoryItem>(_items); }
	}

	public void LogMessage(string zMessage, LogType zType, string zStackTrace = "")
	{
		lock (_items)
		{
			_items.Add(new LogHistoryItem(zType, zMessage, Time.realtimeSinceStartup, zStackTrace));
		}
	}

	void HandleLog(string zLogString, string zStackTrace, LogType zType)
	{
		LogMessage(zLogString, zType, zStackTrace);
	}
}
