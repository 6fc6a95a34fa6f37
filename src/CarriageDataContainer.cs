using System;
using System.Collections.Generic;

/// <summary>
/// The data of carriages kept together, such as a locomotive and its tender.
/// </summary>
[Serializable]
public class CarriageDataContainer
{
    public List<CarriageData> carriages = new List<CarriageData>();
}
