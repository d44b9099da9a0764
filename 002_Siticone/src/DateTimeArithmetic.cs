using System;
using System.Globalization;
using System.Threading;

internal sealed class DateTimeArithmetic
{
	public enum DateInterval
	{
		Year = 0,
		Quarter = 1,
		Month = 2,
		DayOfYear = 3,
		Day = 4,
		WeekOfYear = 5,
		Weekday = 6,
		Hour = 7,
		Minute = 8,
		Second = 9
	}

	private static Calendar CurrentCalendar
	{
		get
		{
			return Thread.CurrentThread.CurrentCulture.Calendar;
		}
	}

	private static double Fix(double a)
	{
		if (a >= 0.0)
		{
			return Math.Floor(a);
		}
		return 0.0 - Math.Floor(0.0 - a);
	}

	internal static DateTime DateAdd(DateTimeArithmetic.DateInterval a, double b, DateTime d)
	{
		int value = checked((int)Math.Round(Fix(b)));
		DateTime result = d.AddDays(value);
		switch (a)
		{
		case DateTimeArithmetic.DateInterval.Year:
			result = CurrentCalendar.AddYears(d, value);
			break;
		case DateTimeArithmetic.DateInterval.Month:
			result = CurrentCalendar.AddMonths(d, value);
			break;
		case DateTimeArithmetic.DateInterval.Quarter:
			result = d.AddMonths(checked(value * 3));
			break;
		case DateTimeArithmetic.DateInterval.DayOfYear:
		case DateTimeArithmetic.DateInterval.Day:
		case DateTimeArithmetic.DateInterval.Weekday:
			result = d.AddDays(value);
			break;
		case DateTimeArithmetic.DateInterval.WeekOfYear:
			result = d.AddDays((double)value * 7.0);
			break;
		case DateTimeArithmetic.DateInterval.Hour:
			result = d.AddHours(value);
			break;
		case DateTimeArithmetic.DateInterval.Minute:
			result = d.AddMinutes(value);
			break;
		case DateTimeArithmetic.DateInterval.Second:
			result = d.AddSeconds(value);
			break;
		}
		return result;
	}
}
