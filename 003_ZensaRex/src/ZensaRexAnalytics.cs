/*
 * Holds one shared state key, empty until something sets it.
 */
using UnityEngine;

public static class ZensaRexAnalytics  
{
	static string _stateKey = string.Empty;
	public static string StateKey { get { return _stateKey; } set { _stateKey = value; } } 
}
