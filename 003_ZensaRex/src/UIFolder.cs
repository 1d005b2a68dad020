using UnityEngine;

/// <summary>
/// A group of UI widgets shown and faded together: its alpha is every widget's alpha below it.
/// </summary>
public class UIFolder : MonoBehaviour
{
	float _alpha = 1f;

	public float Alpha
	{
		get { return _alpha; }
		set
		{
			_alpha = value;
			foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
			{
				widget.alpha = value;
			}
		}
	}
}

/// <summary>
/// Marks where a copy of a template folder goes in a layout.
/// </summary>
public class FolderPlaceholderItem : MonoBehaviour
{
	public virtual UIFolder GetTemplate()
	{
		return null;
	}
}
