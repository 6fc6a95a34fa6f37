using System;

/// <summary>
/// A cell of a station's grid, as the station context lists them row by row.
/// </summary>
[Serializable]
public class CellContext
{
}
