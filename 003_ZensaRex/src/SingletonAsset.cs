using System;
using UnityEngine;

public class SingletonAsset<T> : ScriptableObject where T : SingletonAsset<T>
{
	/// <summary>
	/// Prefers an already loaded T tagged with this map and name, else loads zName from Resources;
	/// later calls return the cache and ignore both arguments.
	/// </summary>
	protected static T FindOrLoad(string zMap, string zName)
	{
		if(_instance == null)
		{
			T[] objects = Resources.FindObjectsOfTypeAll(typeof(T)) as T[];
			
			// This needs to be done for the stupidity of unity
			foreach(SingletonAsset<T> obj in objects)
			{
				if(obj._Map == zMap &&
				   obj._Name == zName)
				{
					_instance = obj as T;
					break;
				}
			}
			
			if(_instance == null)
			{
				_instance = Resources.Load(zName, typeof(T)) as T;
				_instance._Map  = zMap;
				_instance._Name = zName;
			}
		}

		return _instance;
	}
	
	/// <summary>
	/// The asset named after the class, found or loaded once.
	/// </summary>
	public static T Instance
	{
		get { return FindOrLoad(string.Empty, typeof(T).Name); }
	}

	#region member variables
	private static T _instance;
	#endregion

	#region properties
	public String _Map
	{
		get;
		private set;
	}
	public String _Name
	{
		get;
		private set;
	}
	#endregion
}
