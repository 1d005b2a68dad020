using UnityEngine;

/// <summary>
/// Abstract base class for debug console pop up windows.
/// </summary>
public abstract class DebugConsolePopupWindow
{
	private const int POPUP_DISPLAY_WIDTH = 600;
	private const int POPUP_DISPLAY_HEIGHT = 500;

	/// <summary>
	/// Creates a popup window centred on the screen.
	/// </summary>
	public DebugConsolePopupWindow( string windowTitle, int windowId )
	{
		// The position is worked out once, in scaled units, and does not follow later screen size
		// changes. E.g. 1920x1080 at scale 2 gives (180, 20).
		_windowTopLeft = new Vector2(Screen.width * (1.0f/DebugConsole.ScreenScale) / 2.0f - POPUP_DISPLAY_WIDTH/2 , Screen.height * (1.0f/DebugConsole.ScreenScale) / 2.0f - POPUP_DISPLAY_HEIGHT/2);
		_windowTitle = windowTitle;
		_windowId = windowId;
	}

	public bool IsVisible
	{
		get { return _visible;}
	}

	public virtual void Show()
	{
		_visible = true;        
		Focus();
        OnShow();
    }

    protected abstract void OnShow();

	public void Hide()
	{
		_visible = false;
	}

	public void OnGUI()
	{
		if (!_visible)
			return;

		GUI.backgroundColor = new Color(0.0f, 0.0f, 0.0f, 0.9f);
		// Each subclass must pass its own window id, because IMGUI tells windows apart by id.
		GUI.Window(_windowId, new Rect(_windowTopLeft.x, _windowTopLeft.y, POPUP_DISPLAY_WIDTH, POPUP_DISPLAY_HEIGHT), DrawWindow, _windowTitle);
	}


	/// <summary>
	/// Draws the window contents.
	/// </summary>
	protected abstract void DrawWindow(int windowId);

	public void Focus()
	{
		GUI.FocusWindow(_windowId);
	}

	private bool		_visible;
	private Vector2		_windowTopLeft;

	private string 		_windowTitle;
	private int			_windowId;
}
