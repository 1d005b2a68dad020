using UnityEngine;

/// <summary>
/// The one T in the scene: the instance that woke last, else the first found.
/// </summary>
public class SceneSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		_instance = this as T;
	}

	protected virtual void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}
}

/// <summary>
/// A scene singleton that is made on a new game object when the scene has none.
/// </summary>
public class LazilyCreatedSceneSingleton<T> : SceneSingleton<T> where T : MonoBehaviour
{
	public static new T Instance
	{
		get
		{
			T found = SceneSingleton<T>.Instance;
			return found != null ? found : new GameObject(typeof(T).Name).AddComponent<T>();
		}
	}
}
