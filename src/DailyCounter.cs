/// <summary>
/// Counts days of use: with both dates unset, CountDay records today without counting; after that,
/// each call on a date other than LastDate adds one.
/// </summary>
internal sealed class DailyCounter {
    internal System.DateTime StartDate;

    internal System.DateTime LastDate;

    internal int DayCount;

    internal int Unused;

    internal int CountDay() {
        System.DateTime today = System.DateTime.Now.Date;
        if (Dates.IsUnset(StartDate)) StartDate = today;
        if (Dates.IsUnset(LastDate)) LastDate = StartDate;
        if (LastDate.Date != today) {
            LastDate = today;
            DayCount++;
        }
        return DayCount;
    }
}
