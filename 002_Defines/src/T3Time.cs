using System;

/// <summary>
/// A server time in seconds since 1970-01-01 UTC. Ticks are those seconds; the plain fields
/// are local time and the ...UTC fields universal time.
/// </summary>
public class T3Time
{
	private static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	private long _lSeconds;
	private DateTime _dtUTC;
	private DateTime _dtLocal;

	public T3Time(int iSeconds) : this((long)iSeconds)
	{
	}

	public T3Time(uint uiSeconds) : this((long)uiSeconds)
	{
	}

	public T3Time(long lSeconds)
	{
		_lSeconds = lSeconds;
		_dtUTC = EPOCH.AddSeconds(lSeconds);
		_dtLocal = _dtUTC.ToLocalTime();
	}

	public long Ticks { get { return _lSeconds; } }

	public int Year { get { return _dtLocal.Year; } }
	public int Month { get { return _dtLocal.Month; } }
	public int Day { get { return _dtLocal.Day; } }
	public int Hour { get { return _dtLocal.Hour; } }
	public int Minute { get { return _dtLocal.Minute; } }
	public int Second { get { return _dtLocal.Second; } }

	public int YearUTC { get { return _dtUTC.Year; } }
	public int MonthUTC { get { return _dtUTC.Month; } }
	public int DayUTC { get { return _dtUTC.Day; } }
	public int HourUTC { get { return _dtUTC.Hour; } }
	public int MinuteUTC { get { return _dtUTC.Minute; } }
	public int SecondUTC { get { return _dtUTC.Second; } }

	/// <summary>
	/// Whole local days since 1970-01-01.
	/// </summary>
	public int GetTotalDay
	{
		get { return (int)(_dtLocal.Date - new DateTime(1970, 1, 1)).TotalDays; }
	}

	/// <summary>
	/// Local time of day in seconds.
	/// </summary>
	public int GetTotalTime
	{
		get { return (int)_dtLocal.TimeOfDay.TotalSeconds; }
	}

	public DateTime GetDate(bool bLocal = true)
	{
		return bLocal ? _dtLocal : _dtUTC;
	}
}
