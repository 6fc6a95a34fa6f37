using System;

/// <summary>
/// The data of an event marker, as its holder keeps it.
/// </summary>
[Serializable]
public class EventMarkerContext : BaseContext
{
}
