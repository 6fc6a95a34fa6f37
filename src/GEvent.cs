using System;

/// <summary>
/// A game event: actions that run on a date.
/// </summary>
[Serializable]
public class GEvent
{
    public DateTime date;
    public ActionSet actions;
}
