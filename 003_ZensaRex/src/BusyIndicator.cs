using UnityEngine;

/// <summary>
/// Shows that the game is waiting, over the screen, and blocks input meanwhile.
/// </summary>
public class BusyIndicator : MonoBehaviour
{
	public enum eStyle
	{
		FullOverlay,
		Small
	}

	public bool IsShowing { get; private set; }
	public eStyle Style { get; private set; }

	public void Show(eStyle zStyle)
	{
		IsShowing = true;
		Style = zStyle;
		UICamera.disableAllInput = true;
	}

	public void Hide()
	{
		IsShowing = false;
		UICamera.disableAllInput = false;
	}
}
