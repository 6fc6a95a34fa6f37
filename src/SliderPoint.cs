using System;

/// <summary>
/// A point of a carriage slider, as its context lists them.
/// </summary>
[Serializable]
public class SliderPoint
{
}
