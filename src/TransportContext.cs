using System;

/// <summary>
/// The data of a transport, as its holder keeps it.
/// </summary>
[Serializable]
public class TransportContext : BaseContext
{
}
