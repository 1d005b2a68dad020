using System;
using UnityEngine;

/// <summary>
/// A message box with an OK button; OK closes it and runs its callback.
/// </summary>
public class UIPopup : MonoBehaviour
{
	public UILabel _Title;
	public UILabel _Message;
	public NGUIButton _OKButton;

	Action _onOK;

	public bool IsShowing { get; private set; }

	void Awake()
	{
		_OKButton.Trigger.Triggered = OK;
	}

	/// <summary>
	/// zProcessString, when given, rewrites the texts before they are shown.
	/// </summary>
	public void ShowOK(GenericPopups.PopupData zPopup, Action zOnOK = null, Func<string, string> zProcessString = null)
	{
		Func<string, string> process = zProcessString ?? (text => text);
		_Title.text = process(zPopup._Title.Translate());
		_Message.text = process(zPopup._Message.Translate());
		_onOK = zOnOK;
		IsShowing = true;
		gameObject.SetActive(true);
	}

	void OK()
	{
		IsShowing = false;
		gameObject.SetActive(false);
		if (_onOK != null)
		{
			_onOK();
		}
	}
}
