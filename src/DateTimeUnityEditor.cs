using System;

/// <summary>
/// A date as the inspector edits it.
/// </summary>
[Serializable]
public class DateTimeUnityEditor
{
    public int year = 1;
    public int month = 1;
    public int day = 1;
    public int hour;
    public int minute;

    public DateTime SystemDateTime
    {
        get { return new DateTime(year, month, day, hour, minute, 0); }
    }
}
