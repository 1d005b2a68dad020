using UnityEngine;

/// <summary>
/// The one T in the scene; when there is none, its prefab (Resources "Prefabs/" and the class
/// name) is put into the scene.
/// </summary>
public class PrefabSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
			}
			if (_instance == null)
			{
				Object prefab = Resources.Load("Prefabs/" + typeof(T).Name, typeof(GameObject));
				if (prefab == null)
				{
					Debug.LogError("PrefabSingleton: no prefab for " + typeof(T).Name);
					return null;
				}
				_instance = ((GameObject)Instantiate(prefab)).GetComponent<T>();
			}
			return _instance;
		}
	}
}
