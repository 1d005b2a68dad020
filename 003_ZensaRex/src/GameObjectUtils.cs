using UnityEngine;

public static class GameObjectUtils
{
	public static GameObject Instantiate(GameObject zTemplate)
	{
		return (GameObject)Object.Instantiate(zTemplate);
	}

	/// <summary>
	/// A copy of the template as a child of zParent; with zResetTransform it sits at the parent's
	/// origin at its own size, else it keeps the template's local position, rotation and scale.
	/// </summary>
	public static GameObject InstantiateAndAttach(GameObject zTemplate, GameObject zParent, bool zResetTransform = true)
	{
		GameObject copy = Instantiate(zTemplate);
		copy.transform.parent = zParent.transform;
		if (zResetTransform)
		{
			copy.transform.localPosition = Vector3.zero;
			copy.transform.localRotation = Quaternion.identity;
			copy.transform.localScale = Vector3.one;
		}
		return copy;
	}

	/// <summary>
	/// The T on the child of zParent named zName, at any depth; null when there is none.
	/// </summary>
	public static T FindComponent<T>(this GameObject zParent, string zName) where T : Component
	{
		foreach (T component in zParent.GetComponentsInChildren<T>(true))
		{
			if (component.gameObject.name == zName)
			{
				return component;
			}
		}
		return null;
	}
}
