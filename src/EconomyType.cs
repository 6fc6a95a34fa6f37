using System;

/// <summary>
/// One kind of town economy, as the settings define it.
/// </summary>
[Serializable]
public class EconomyType
{
}
