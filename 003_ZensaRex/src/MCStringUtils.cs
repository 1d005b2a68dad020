using System.Collections.Generic;
using System.Text;

public static class MCStringUtils
{
	/// <summary>
	/// Splits a command line at spaces; double quotes keep spaces inside one part and are dropped.
	/// Empty parts are skipped, so "Give  10 " gives "Give", "10".
	/// </summary>
	public static IEnumerable<string> SplitCommandLine(string zCommandLine)
	{
		List<string> parts = new List<string>();
		StringBuilder part = new StringBuilder();
		bool quoted = false;
		foreach (char c in zCommandLine ?? string.Empty)
		{
			if (c == '"')
			{
				quoted = !quoted;
			}
			else if (c == ' ' && !quoted)
			{
				if (part.Length > 0)
				{
					parts.Add(part.ToString());
				}
				part.Length = 0;
			}
			else
			{
				part.Append(c);
			}
		}
		if (part.Length > 0)
		{
			parts.Add(part.ToString());
		}
		return parts;
	}

	/// <summary>
	/// "PoisonDartTrinket" gives "Poison Dart Trinket".
	/// </summary>
	public static string AddSpacesToCamelCaseString(this string zText)
	{
		StringBuilder spaced = new StringBuilder();
		for (int i = 0; i < zText.Length; i++)
		{
			if (i > 0 && char.IsUpper(zText[i]) && zText[i - 1] != ' ')
			{
				spaced.Append(' ');
			}
			spaced.Append(zText[i]);
		}
		return spaced.ToString();
	}
}
