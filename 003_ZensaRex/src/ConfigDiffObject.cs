using UnityEngine;

/// <summary>
/// A settings asset whose fields the config diff can change: it is known to ConfigDiffSystem
/// while it is loaded, under its asset name.
/// </summary>
public abstract class ConfigDiffObject<T> : ScriptableObject where T : ConfigDiffObject<T>
{
	protected virtual void OnEnable()
	{
		ConfigDiffSystem.Instance.Register(this);
	}

	protected virtual void OnDestroy()
	{
		ConfigDiffSystem.Instance.Unregister(this);
	}
}
