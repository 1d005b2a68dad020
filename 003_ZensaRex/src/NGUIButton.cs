using System;
using UnityEngine;

/// <summary>
/// A button: a click (NGUI's OnClick message) runs what its trigger is set to, while the trigger
/// is enabled and input isn't blocked. Its label is the UILabel below it.
/// </summary>
public class NGUIButton : MonoBehaviour
{
	public class ButtonTrigger
	{
		public Action Triggered;
		public bool triggerEnabled = true;
	}

	/// <summary>
	/// The button's name for analytics, looked up in ButtonNames.
	/// </summary>
	public int _AnalyticsID;

	readonly ButtonTrigger _trigger = new ButtonTrigger();
	bool _showEnabled = true;

	public ButtonTrigger Trigger
	{
		get { return _trigger; }
	}

	public void ResetTrigger()
	{
		_trigger.Triggered = null;
		_trigger.triggerEnabled = true;
	}

	public string Label
	{
		get
		{
			UILabel label = GetComponentInChildren<UILabel>();
			return label != null ? label.text : string.Empty;
		}
		set
		{
			UILabel label = GetComponentInChildren<UILabel>();
			if (label != null)
			{
				label.text = value;
			}
		}
	}

	/// <summary>
	/// The folder of the button's widgets, on the button's object.
	/// </summary>
	public UIFolder Folder
	{
		get { return GetComponent<UIFolder>() ?? gameObject.AddComponent<UIFolder>(); }
	}

	public bool ShownEnabled
	{
		get { return _showEnabled; }
	}

	/// <summary>
	/// Draws the button as enabled or greyed out; it doesn't change whether it can be pressed.
	/// </summary>
	public void ShowButtonEnabled(bool zEnabled)
	{
		_showEnabled = zEnabled;
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
		{
			widget.alpha = zEnabled ? 1f : 0.5f;
		}
	}

	void OnClick()
	{
		if (_trigger.triggerEnabled && !UICamera.disableAllInput && _trigger.Triggered != null)
		{
			_trigger.Triggered();
		}
	}
}
