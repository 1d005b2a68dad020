#if ENABLE_DEBUG_CONSOLE || UNITY_EDITOR
using UnityEngine;

/// <summary>
/// The console's input line, drawn with Unity's GUI text field along the bottom of the screen.
/// </summary>
internal class DebugConsoleTextField : DebugConsoleInputField
{
	string _input = string.Empty;
	bool _hasFocus;

	public override string Input
	{
		get { return _input; }
		set { _input = value ?? string.Empty; }
	}

	public override bool HasFocus
	{
		get { return _hasFocus; }
	}

	public override Rect TextFieldRect
	{
		get { return new Rect(0, Screen.height - DebugConsoleGUIStyles.ConsoleRowHeight, Screen.width, DebugConsoleGUIStyles.ConsoleRowHeight); }
	}

	public override void OnGUI()
	{
		if (_hasFocus)
		{
			_input = GUI.TextField(TextFieldRect, _input);
		}
	}

	public override void LoseFocus()
	{
		_hasFocus = false;
	}

	public override void Focus()
	{
		_hasFocus = true;
	}
}
#endif
