using System;

/// <summary>
/// A time span as the inspector edits it: days, hours and minutes.
/// </summary>
[Serializable]
public class DateTimeUnityEditorSpan
{
    public int days;
    public int hours;
    public int minutes;

    public DateTimeUnityEditorSpan()
    {
    }

    public DateTimeUnityEditorSpan(int days, int hours, int minutes)
    {
        this.days = days;
        this.hours = hours;
        this.minutes = minutes;
    }

    public TimeSpan SystemTimeSpan
    {
        get { return new TimeSpan(days, hours, minutes, 0); }
    }
}
