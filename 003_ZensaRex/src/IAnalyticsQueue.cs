/*
 * Interface for enqueuing named events with fields, as params or a dictionary, plus Pump.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IAnalyticsQueue {
	void Enqueue(string eventName, params object[] fields);
	void Enqueue(string eventName, Dictionary<string,object> fields);
	void Pump();
}
