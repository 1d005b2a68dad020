using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps analytics events until Pump sends them, as one JSON array, to the eventing server. Events
/// that could not be sent stay queued, and the next try waits RetrySeconds.
/// </summary>
public class AnalyticsQueue : IAnalyticsQueue
{
	public const float RetrySeconds = 30f;

	readonly List<Dictionary<string, object>> _events = new List<Dictionary<string, object>>();
	float _nextTry;

	/// <summary>
	/// The fields come as name, value, name, value...
	/// </summary>
	public void Enqueue(string eventName, params object[] fields)
	{
		Dictionary<string, object> named = new Dictionary<string, object>();
		for (int i = 0; i + 1 < fields.Length; i += 2)
		{
			named[fields[i].ToString()] = fields[i + 1];
		}
		Enqueue(eventName, named);
	}

	public void Enqueue(string eventName, Dictionary<string, object> fields)
	{
		Dictionary<string, object> analyticsEvent = new Dictionary<string, object>(fields);
		analyticsEvent["event"] = eventName;
		analyticsEvent["time"] = (long)(DateTime.UtcNow - DateTimeHelpers.UnixEpoch).TotalMilliseconds;
		analyticsEvent["state_key"] = ZensaRexAnalytics.StateKey;
		_events.Add(analyticsEvent);
	}

	public void Pump()
	{
		if (_events.Count == 0 || Time.realtimeSinceStartup < _nextTry)
		{
			return;
		}

		List<Dictionary<string, object>> sending = new List<Dictionary<string, object>>(_events);
		_events.Clear();
		new SimpleStringHttpServiceRequest(GameConfig.EventingURL, "/events/", HttpMethod.POST)
		{
			DataObject = sending,
			SuccessCallback = response => { },
			FailureCallback = error =>
			{
				_events.InsertRange(0, sending);
				_nextTry = Time.realtimeSinceStartup + RetrySeconds;
			}
		}.Request();
	}
}
