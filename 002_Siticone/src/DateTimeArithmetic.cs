/*
 * Adds a whole number of date or time units to a DateTime, in the manner of a date-add function
 * keyed by an interval enum. DateAdd first truncates the amount toward zero with Fix and converts
 * it to an int. It then picks one DateTime or Calendar method per interval. Only Year and Month go
 * through the calling thread's current culture calendar; the other intervals use the DateTime
 * methods directly.
 */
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

	/// <summary>
	/// Read anew on each access, so a culture change on the calling thread changes the calendar
	/// used for later Year and Month additions.
	/// </summary>
	private static Calendar CurrentCalendar
	{
		get
		{
			return Thread.CurrentThread.CurrentCulture.Calendar;
		}
	}

	/// <summary>
	/// Truncates toward zero rather than flooring: 2.7 gives 2 and -2.7 gives -(floor 2.7) = -2.
	/// </summary>
	private static double Fix(double number)
	{
		if (number >= 0.0)
		{
			return Math.Floor(number);
		}
		return 0.0 - Math.Floor(0.0 - number);
	}

	internal static DateTime DateAdd(DateTimeArithmetic.DateInterval interval, double number, DateTime date)
	{
		// The truncated value is already whole, so Round leaves it unchanged; the checked cast
		// throws OverflowException for amounts outside the int range.
		int value = checked((int)Math.Round(Fix(number)));
		// An interval value outside the named cases keeps this plain day addition as the result.
		DateTime result = date.AddDays(value);
		switch (interval)
		{
		case DateTimeArithmetic.DateInterval.Year:
			result = CurrentCalendar.AddYears(date, value);
			break;
		case DateTimeArithmetic.DateInterval.Month:
			result = CurrentCalendar.AddMonths(date, value);
			break;
		case DateTimeArithmetic.DateInterval.Quarter:
			// Three months per quarter: 2 quarters adds 6 months through DateTime, not the culture
			// calendar.
			result = date.AddMonths(checked(value * 3));
			break;
		case DateTimeArithmetic.DateInterval.DayOfYear:
		case DateTimeArithmetic.DateInterval.Day:
		// Weekday counts every day, weekends included, so it adds the same as Day.
		case DateTimeArithmetic.DateInterval.Weekday:
			result = date.AddDays(value);
			break;
		case DateTimeArithmetic.DateInterval.WeekOfYear:
			// Whole weeks as days: a value of 2 adds 14 days.
			result = date.AddDays((double)value * 7.0);
			break;
		case DateTimeArithmetic.DateInterval.Hour:
			result = date.AddHours(value);
			break;
		case DateTimeArithmetic.DateInterval.Minute:
			result = date.AddMinutes(value);
			break;
		case DateTimeArithmetic.DateInterval.Second:
			result = date.AddSeconds(value);
			break;
		}
		return result;
	}
}
