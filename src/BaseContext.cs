using System;

/// <summary>
/// The base of the contexts: the serialized data that a holder keeps on an asset and from which
/// models are made.
/// </summary>
[Serializable]
public class BaseContext
{
}
