/*
 * Calendar helpers that reduce a DateTime to the start of its day, month or week and step whole
 * days, months or weeks from there, so the time of day never reaches a result. Stepping past the
 * DateTime range throws ArgumentOutOfRangeException.
 */
using System;

internal static class DateRanges
{
    internal static DateTime TrimToDay(DateTime date)
    {
        return new DateTime(date.Year, date.Month, date.Day);
    }

    internal static DateTime NextDay(DateTime date)
    {
        return TrimToDay(date).AddDays(1);
    }

    internal static DateTime PreviousDay(DateTime date)
    {
        return TrimToDay(date).AddDays(-1);
    }

    internal static DateTime DayStart(DateTime date)
    {
        return TrimToDay(date);
    }

    internal static DateTime TrimToMonth(DateTime date)
    {
        return new DateTime(date.Year, date.Month, 1);
    }

    internal static DateTime NextMonth(DateTime date)
    {
        return TrimToMonth(date).AddMonths(1);
    }

    internal static DateTime PreviousMonth(DateTime date)
    {
        return TrimToMonth(date).AddMonths(-1);
    }

    internal static DateTime ThisMonthStart(DateTime date)
    {
        // Going back one month and then forward one lands on the 1st of the same month, the same
        // value TrimToMonth returns.
        return PreviousMonth(date).AddMonths(1);
    }

    internal static DateTime TrimToWeekStart(DateTime date)
    {
        var firstDay = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
        // C# % keeps the left operand's sign, so 7 is added first: with Monday as first day, a
        // Sunday gives (7 + 0 - 1) % 7 = 6 days back. The result follows the current culture.
        int diff = (7 + (int)(date.DayOfWeek - firstDay)) % 7;
        return TrimToDay(date.AddDays(-diff));
    }

    internal static DateTime NextWeek(DateTime date)
    {
        return TrimToWeekStart(date).AddDays(7);
    }

    internal static DateTime PreviousWeek(DateTime date)
    {
        return TrimToWeekStart(date).AddDays(-7);
    }

    internal static DateTime CurrentWeekStart(DateTime date)
    {
        return TrimToWeekStart(date);
    }
}
