using System;

/// <summary>
/// A carriage's item type: its kind, its health, and for a locomotive the tender that it carries.
/// itemUID is the item type id that a carriage made from it takes.
/// </summary>
[Serializable]
public class CarriageContext : ItemContext
{
    public ECarriageType carriageType;
    public float health;
    public QuestItemRef tenderCarriage = new QuestItemRef();

    [NonSerialized]
    public int itemUID = -1;
}
