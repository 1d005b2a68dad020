using UnityEngine;

/// <summary>
/// A singleton that makes its own game object when first asked for, and keeps it across scenes.
/// </summary>
public class SelfInstantiatingSingleton<T> : LazilyCreatedSceneSingleton<T> where T : MonoBehaviour
{
	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}
}
