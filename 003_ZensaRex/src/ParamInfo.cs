/*
 * Describes one command parameter and produces autocomplete suggestions for a partially typed
 * value. Candidates come from the auto-complete method when it is set and returns
 * IEnumerable<string>; otherwise, or after logging an error for a wrong return type, they come
 * from the defaults for the parameter's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class ParamInfo
{
    public string _name;

    public bool _isOptional;

    public Type _type;

    public object _defaultValue;

    public MethodInfo _autoCompleteMethod;

    public List<string> GetParameterPossibleValues(string parameterValue)
    {
        IEnumerable<string> possibleValues;
        if (this._autoCompleteMethod != null)
        {
            // Invoked with no target and no arguments, so the method must be static and
            // parameterless.
            object autoCompleteResult = this._autoCompleteMethod.Invoke(null, null);
            if (!(autoCompleteResult is IEnumerable<string>))
            {
                DebugLogHistory.Instance.LogMessage("Invalid return type from auto complete method", LogType.Error);
                possibleValues = DebugConsoleUtils.GetDefaultParameterPossibleOptions(this._type);
            }
            else
            {
                possibleValues = (IEnumerable<string>)autoCompleteResult;
            }
        }
        else
        {
            possibleValues = DebugConsoleUtils.GetDefaultParameterPossibleOptions(this._type);
        }
        List<string> candidates = possibleValues.ToList<string>();
        // Prefix matches come first, in source order, compared case-insensitively under the
        // current culture.
        List<string> options = (from x in candidates
        where x.StartsWith(parameterValue, StringComparison.CurrentCultureIgnoreCase)
        select x).ToList<string>();
        IEnumerable<string> second = from x in candidates
        where x.IndexOf(parameterValue, StringComparison.CurrentCultureIgnoreCase) >= 0
        select x;
        // Then appends the remaining substring matches, e.g. typing "al" over ["Metal", "Alpha"]
        // yields ["Alpha", "Metal"].
        options.AddRange(from x in candidates
        where !options.Contains(x)
        where x.IndexOf(parameterValue, StringComparison.CurrentCultureIgnoreCase) >= 0
        select x);
        // The union adds nothing new from second but drops duplicate candidates.
        return options.Union(second).ToList<string>();
    }
}
