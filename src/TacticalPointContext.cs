using System;

/// <summary>
/// The data of a tactical point: its kind, the level of difficulty it belongs to, and how much it
/// takes and shields.
/// </summary>
[Serializable]
public class TacticalPointContext : BaseContext
{
    public ETacticalPointKind kind;
    public EGameLevel difficulty;
    public float health;
    public float armor;
}
