#if ENABLE_DEBUG_CONSOLE || UNITY_EDITOR
using System;
using System.Linq;
using UnityEngine;
/// <summary>
/// A Wrapper around unity's GUI input field.
/// </summary>
internal abstract class DebugConsoleInputField
{

	private string _lastTypedInput = string.Empty;
	protected string[] _lastTypedParameters = new string[0];
    
	public string LastTypedInput { get { return _lastTypedInput; } }
	public string[] LastTypedParameters { get { return _lastTypedParameters; } }
	public int CurrentParameterIndex
	{
		get
		{
			int index = LastTypedParameters.Length - 2;
			// if the last char is a space then we have moved on to the next param.
			if( LastTypedInput.EndsWith(" ") )
				index++;
			return index;
		}
	}

	public void ConfirmInput()
    {
		_lastTypedParameters = MCStringUtils.SplitCommandLine(Input).ToArray();
		_lastTypedInput = Input;
    }

	public abstract string Input { get; set; }

	/// <summary>
	/// Used to determine if this typed input box currently has focus.
	/// </summary>
	public abstract bool HasFocus { get; }


    /// <summary>
    /// Gets the Unity GUI rect for the input field so we can extract some pos
    /// and size info. for caret position between OnGUI calls.
    /// </summary>
    /// <returns>The rect.</returns>
    public abstract Rect TextFieldRect { get; }

	/// <summary>
	/// Call this in an OnGUI method.
	/// </summary>
	public abstract void OnGUI();

	public abstract void LoseFocus();


	public abstract void Focus();
}
#endif
