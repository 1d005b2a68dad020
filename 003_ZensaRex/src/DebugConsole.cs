#if ENABLE_DEBUG_CONSOLE || UNITY_EDITOR
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The in-game debug console. The back-quote key shows and hides it; it lists the log history,
/// opens a log item's window when the item is clicked, and runs the commands typed on its input
/// line: every static method or field marked CommandHandler, found in the game's assembly. A
/// command's parameters are read as ParamInfo describes them; Tab completes the part being typed.
/// </summary>
public class DebugConsole : MonoBehaviour
{
	public class Command
	{
		public string _Name;
		public string _Description;
		public MemberInfo _Member;
		public ParamInfo[] _Parameters;
	}

	/// <summary>
	/// The GUI is drawn at this scale; the console draws at the screen's own size.
	/// </summary>
	public static float ScreenScale
	{
		get { return 1f; }
	}

	static List<Command> _commands;

	DebugLogHistoryGUIView _historyView;
	DebugConsoleLogHistoryItemWindow _itemWindow;
	DebugConsoleInputField _inputField;

	public bool IsVisible { get; private set; }

	public static List<Command> Commands
	{
		get { return _commands ?? (_commands = FindCommands()); }
	}

	void Awake()
	{
		DebugConsoleGUIStyles.SetUpStyles();
		_historyView = new DebugLogHistoryGUIView(new DebugLogHistoryViewModel(DebugLogHistory.Instance), this) { AutoScrolling = true };
		_itemWindow = new DebugConsoleLogHistoryItemWindow();
		_inputField = new DebugConsoleTextField();
	}

	public void Show()
	{
		IsVisible = true;
		_inputField.Focus();
	}

	public void Hide()
	{
		IsVisible = false;
		_inputField.LoseFocus();
	}

	public string Input
	{
		get { return _inputField.Input; }
	}

	public void ShowLogHistoryItemPopup(LogHistoryItem zItem)
	{
		_itemWindow.Show(zItem);
	}

	public bool IsShowingLogHistoryItem
	{
		get { return _itemWindow.IsVisible; }
	}

	void OnGUI()
	{
		Event current = Event.current;
		if (current.type == EventType.KeyDown && current.keyCode == KeyCode.BackQuote)
		{
			if (IsVisible) Hide(); else Show();
			return;
		}
		if (!IsVisible)
		{
			return;
		}

		DebugConsoleGUIStyles.BeginCustomSkin();
		_historyView.OnGUI();
		if (current.type == EventType.KeyDown && current.keyCode == KeyCode.Return)
		{
			_inputField.ConfirmInput();
			Execute(_inputField.LastTypedParameters);
			_inputField.Input = string.Empty;
		}
		else if (current.type == EventType.KeyDown && current.keyCode == KeyCode.Tab)
		{
			Complete();
		}
		else
		{
			_inputField.OnGUI();
		}
		_itemWindow.OnGUI();
		DebugConsoleGUIStyles.EndCustomSkin();
	}

	/// <summary>
	/// Replaces the part being typed with its first completion, if it has one.
	/// </summary>
	void Complete()
	{
		_inputField.ConfirmInput();
		List<string> options = GetAutocompleteOptions(_inputField.LastTypedInput);
		if (options.Count == 0)
		{
			return;
		}
		List<string> parts = _inputField.LastTypedParameters.ToList();
		if (_inputField.LastTypedInput.EndsWith(" ") || parts.Count == 0)
		{
			parts.Add(options[0]);
		}
		else
		{
			parts[parts.Count - 1] = options[0];
		}
		_inputField.Input = string.Join(" ", parts.Select(p => p.Contains(" ") ? "\"" + p + "\"" : p).ToArray()) + " ";
	}

	/// <summary>
	/// The completions of the part of the command line being typed: command names, then each
	/// parameter's possible values.
	/// </summary>
	public static List<string> GetAutocompleteOptions(string zCommandLine)
	{
		string[] parts = MCStringUtils.SplitCommandLine(zCommandLine).ToArray();
		int parameterIndex = parts.Length - 2 + (zCommandLine.EndsWith(" ") ? 1 : 0);
		string typed = parameterIndex == parts.Length - 2 && parts.Length > 0 ? parts[parts.Length - 1] : string.Empty;
		if (parameterIndex < 0)
		{
			ParamInfo names = new ParamInfo { _type = typeof(string), _autoCompleteMethod = typeof(DebugConsole).GetMethod("CommandNames", BindingFlags.Static | BindingFlags.NonPublic) };
			return names.GetParameterPossibleValues(typed);
		}
		Command command = Find(parts[0]);
		if (command == null || parameterIndex >= command._Parameters.Length)
		{
			return new List<string>();
		}
		return command._Parameters[parameterIndex].GetParameterPossibleValues(typed);
	}

	static IEnumerable<string> CommandNames()
	{
		return Commands.Select(c => c._Name);
	}

	static Command Find(string zName)
	{
		return Commands.FirstOrDefault(c => string.Equals(c._Name, zName, StringComparison.OrdinalIgnoreCase));
	}

	/// <summary>
	/// Runs a command line split into its parts, the command's name first. A field command with no
	/// value logs the field's value, and with one sets it. Mistakes are logged as errors.
	/// </summary>
	public static bool Execute(string[] zParts)
	{
		if (zParts == null || zParts.Length == 0)
		{
			return false;
		}
		Command command = Find(zParts[0]);
		if (command == null)
		{
			DebugLogHistory.Instance.LogMessage("Unknown command: " + zParts[0], LogType.Error);
			return false;
		}

		string[] values = zParts.Skip(1).ToArray();
		if (values.Length > command._Parameters.Length)
		{
			DebugLogHistory.Instance.LogMessage(command._Name + " takes " + command._Parameters.Length + " parameters", LogType.Error);
			return false;
		}

		object[] arguments = new object[command._Parameters.Length];
		for (int i = 0; i < arguments.Length; i++)
		{
			ParamInfo parameter = command._Parameters[i];
			if (i >= values.Length)
			{
				if (!parameter._isOptional)
				{
					DebugLogHistory.Instance.LogMessage(command._Name + " needs its parameter " + parameter._name, LogType.Error);
					return false;
				}
				arguments[i] = parameter._defaultValue;
				continue;
			}
			try
			{
				arguments[i] = DebugConsoleUtils.ParseParameter(values[i], parameter._type);
			}
			catch (FormatException e)
			{
				DebugLogHistory.Instance.LogMessage(command._Name + ": " + parameter._name + ": " + e.Message, LogType.Error);
				return false;
			}
		}

		FieldInfo field = command._Member as FieldInfo;
		if (field != null)
		{
			if (arguments.Length == 1 && values.Length == 1)
			{
				field.SetValue(null, arguments[0]);
			}
			Debug.Log(command._Name + " = " + field.GetValue(null));
			return true;
		}
		try
		{
			((MethodInfo)command._Member).Invoke(null, arguments);
		}
		catch (TargetInvocationException e)
		{
			DebugLogHistory.Instance.LogMessage(command._Name + " failed: " + e.InnerException, LogType.Exception);
			return false;
		}
		return true;
	}

	static List<Command> FindCommands()
	{
		const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		List<MethodInfo> autocompletes = typeof(DebugConsole).Assembly.GetTypes().SelectMany(t => t.GetMethods(statics))
			.Where(m => m.IsDefined(typeof(AutocompleteAttribute), false)).ToList();
		List<Command> commands = new List<Command>();
		foreach (Type type in typeof(DebugConsole).Assembly.GetTypes())
		{
			foreach (MemberInfo member in type.GetMethods(statics).Cast<MemberInfo>().Concat(type.GetFields(statics)))
			{
				CommandHandlerAttribute handler = (CommandHandlerAttribute)Attribute.GetCustomAttribute(member, typeof(CommandHandlerAttribute));
				if (handler == null)
				{
					continue;
				}
				MethodInfo method = member as MethodInfo;
				ParameterInfo[] parameters = method != null ? method.GetParameters() : new ParameterInfo[0];
				commands.Add(new Command
				{
					_Name = handler.Name ?? member.Name,
					_Description = handler.Description ?? string.Empty,
					_Member = member,
					_Parameters = method != null
						? parameters.Select(p => Parameter(p.Name, p.ParameterType, p.IsOptional, p.IsOptional ? p.DefaultValue : null, autocompletes)).ToArray()
						: new[] { Parameter("value", ((FieldInfo)member).FieldType, true, null, autocompletes) }
				});
			}
		}
		return commands.OrderBy(c => c._Name, StringComparer.OrdinalIgnoreCase).ToList();
	}

	static ParamInfo Parameter(string zName, Type zType, bool zOptional, object zDefault, List<MethodInfo> zAutocompletes)
	{
		return new ParamInfo
		{
			_name = zName,
			_type = zType,
			_isOptional = zOptional,
			_defaultValue = zDefault,
			_autoCompleteMethod = zAutocompletes.FirstOrDefault(m => ((AutocompleteAttribute)Attribute.GetCustomAttribute(m, typeof(AutocompleteAttribute))).Type == zType)
		};
	}
}
#endif
