using System;
using UnityEngine;

/// <summary>
/// The one T in the scene, found even while its object is hidden (inactive).
/// </summary>
public class HiddenSceneSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)Array.Find(Resources.FindObjectsOfTypeAll(typeof(T)), found => ((T)found).gameObject.scene.isLoaded);
			}
			return _instance;
		}
	}
}
