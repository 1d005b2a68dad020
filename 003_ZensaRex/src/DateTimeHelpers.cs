/*
 * Converts Unix-epoch times to UTC DateTime values and back, and keeps shared static state for the
 * server clock and for a day of week that a debug value can override. No method here sets
 * _VerifiedDayOfWeek or the server fields, so other code must assign them.
 */
using System;

public class DateTimeHelpers
{
	public static DateTime UnixEpoch = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );

	public static DateTime MillisecondsToDateTime( Int64 zTime )
	{
		// Milliseconds become ticks at 10,000 per millisecond, so 1500 gives the epoch plus 1.5
		// seconds.
		return UnixEpoch.Add( new TimeSpan( zTime * TimeSpan.TicksPerMillisecond ) );
	}

	public static DateTime GetServerTimeExpressedAsUtc( Int64 zTime )
	{
		return MillisecondsToDateTime( zTime );
	}

	private static DateTime _serverDateTime = DateTime.MinValue;
	public static TimeSpan _ServerDateTimeOffset = new TimeSpan();
	public static DateTime ServerDateTime 
	{
		// Each read adds the current offset, while the setter stores the raw value. Changing the
		// offset later therefore shifts every following read.
		get { return _serverDateTime.Add( _ServerDateTimeOffset ); }
		set { _serverDateTime = value; }
	}
	
	public static double DateTimeToUnixTime( DateTime dateTime )
	{
		DateTime sTime = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );
		return ( dateTime - sTime ).TotalSeconds;
	}
	
	/// <summary>
	/// Converts a Unix timestamp (elapsed seconds since 1 Jan 1970) into a DateTime object.
	/// </summary>
	public static System.DateTime UnixTimeToDateTime( double unixTime )
	{
		System.DateTime dtDateTime = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );
		dtDateTime = dtDateTime.AddSeconds( unixTime );
		return dtDateTime;
	}
	
	public static DayOfWeek _VerifiedDayOfWeek;
	public static DateTime _LastVerifiedDateTime = DateTime.MinValue;
	
	public static DayOfWeek _DebugDayOfWeek;
	public static bool _Debug = false;
	public static DayOfWeek VerifiedDayOfWeek
	{
		get
		{
			if( _Debug ) // we can fake it for debugging
			{
				return _DebugDayOfWeek;
			}
			else
			{
				return _VerifiedDayOfWeek;
			}
		}
	}
}
