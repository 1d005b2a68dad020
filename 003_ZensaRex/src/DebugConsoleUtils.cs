using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class DebugConsoleUtils
{
	public static string VersionString
	{
		get { return GameConfig.VersionString; }
	}

	/// <summary>
	/// Mail can be composed on a phone; elsewhere there is no mail app to hand it to.
	/// </summary>
	public static bool HasEmailSupport
	{
		get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
	}

	/// <summary>
	/// Hands a mail to the device's mail app; the attachment's file name goes into the body.
	/// </summary>
	public static void Email(string zAttachmentPath, string zMimeType, string zAttachmentName, string zTo, string zSubject, string zBody, bool zIsHtml)
	{
		string body = zBody + "\n\n" + zAttachmentName + ": " + zAttachmentPath;
		Application.OpenURL("mailto:" + zTo + "?subject=" + Uri.EscapeDataString(zSubject) + "&body=" + Uri.EscapeDataString(body));
	}

	/// <summary>
	/// The values an enum or bool parameter can take; nothing for other types.
	/// </summary>
	public static IEnumerable<string> GetDefaultParameterPossibleOptions(Type zType)
	{
		if (zType.IsEnum)
		{
			return Enum.GetNames(zType);
		}
		if (zType == typeof(bool))
		{
			return new[] { "true", "false" };
		}
		return Enumerable.Empty<string>();
	}

	/// <summary>
	/// Reads a typed parameter: numbers in the invariant culture, enums and bools by name in any
	/// case. Throws FormatException when the text isn't a value of the type.
	/// </summary>
	public static object ParseParameter(string zText, Type zType)
	{
		try
		{
			if (zType == typeof(string))
			{
				return zText;
			}
			if (zType.IsEnum)
			{
				return Enum.Parse(zType, zText, true);
			}
			return Convert.ChangeType(zText, zType, CultureInfo.InvariantCulture);
		}
		catch (Exception e) when (e is ArgumentException || e is InvalidCastException || e is OverflowException)
		{
			throw new FormatException("'" + zText + "' is not a " + zType.Name, e);
		}
	}
}
