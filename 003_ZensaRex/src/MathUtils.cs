using System;

public static class MathUtils
{
	/// <summary>
	/// The two largest units of a time in seconds: "1d 4h", "2h 5m", "3m 20s", "42s".
	/// </summary>
	public static string ShortTimeString(double zSeconds)
	{
		TimeSpan time = TimeSpan.FromSeconds(Math.Max(0, Math.Floor(zSeconds)));
		if (time.TotalDays >= 1) return string.Format("{0}d {1}h", (int)time.TotalDays, time.Hours);
		if (time.TotalHours >= 1) return string.Format("{0}h {1}m", (int)time.TotalHours, time.Minutes);
		if (time.TotalMinutes >= 1) return string.Format("{0}m {1}s", (int)time.TotalMinutes, time.Seconds);
		return string.Format("{0}s", time.Seconds);
	}

	/// <summary>
	/// A time in seconds in its largest whole unit: "2 days", "5 hours", "3 minutes", "42 seconds";
	/// zShort writes "2d", "5h", "3m", "42s".
	/// </summary>
	public static string RoundedTimeString(int zSeconds, bool zShort)
	{
		TimeSpan time = TimeSpan.FromSeconds(Math.Max(0, zSeconds));
		int amount;
		string unit;
		if (time.TotalDays >= 1) { amount = (int)time.TotalDays; unit = "day"; }
		else if (time.TotalHours >= 1) { amount = (int)time.TotalHours; unit = "hour"; }
		else if (time.TotalMinutes >= 1) { amount = (int)time.TotalMinutes; unit = "minute"; }
		else { amount = time.Seconds; unit = "second"; }
		return zShort ? amount + unit.Substring(0, 1) : amount + " " + unit + (amount == 1 ? string.Empty : "s");
	}
}
