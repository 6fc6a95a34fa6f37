using System;

/// <summary>
/// The game's date extensions: a date packed into an int as yyyymmdd, and back; a day's midnight.
/// </summary>
public static class DateExtensions
{
    public static int ToInt(this DateTime date)
    {
        return date.Year * 10000 + date.Month * 100 + date.Day;
    }

    /// <summary>
    /// The day packed in the int; DateTime.MinValue when it holds none.
    /// </summary>
    public static DateTime ToDate(this int value)
    {
        return value <= 0 ? DateTime.MinValue : new DateTime(value / 10000, value / 100 % 100, value % 100);
    }

    /// <summary>
    /// The date at midnight.
    /// </summary>
    public static DateTime Set0h0m0s0ms(this DateTime date)
    {
        return date.Date;
    }
}
