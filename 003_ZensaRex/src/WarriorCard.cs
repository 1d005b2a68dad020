using System;
using UnityEngine;

/// <summary>
/// A warrior's card: its button shows the warrior's HUD picture, and a click on the button tells
/// OnPressed which card was pressed.
/// </summary>
public class WarriorCard : MonoBehaviour
{
	public NGUIButton _WarriorButton;
	public Timeline _WarriorRevealTimeline;

	public event Action<WarriorCard> OnPressed;

	public bool IsDraggable { get; set; }

	public CollectibleWarrior Warrior { get; private set; }

	public void SetWarrior(CollectibleWarrior zWarrior, bool zShowLevel, bool zShowUpgrade, bool zShowSelected)
	{
		Warrior = zWarrior;
		UITexture picture = _WarriorButton.GetComponentsInChildren<UITexture>(true)[0];
		picture.SetMainTextureResourcePath(zWarrior.Outfit.HUDTexturePath, GameColours.Instance._MissingWarriorTexture, LoadMethod.Synchronous, UITexture.PixelPerfect.NotPixelPerfect);
		_WarriorButton.Trigger.Triggered = () =>
		{
			if (OnPressed != null)
			{
				OnPressed(this);
			}
		};
	}
}
