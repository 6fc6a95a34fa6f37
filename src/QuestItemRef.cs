using System;

/// <summary>
/// A reference to an item type and a count of its items, as quest data names them.
/// </summary>
[Serializable]
public class QuestItemRef
{
    public int itemTypeUID = -1;
    public int count;

    public QuestItemRef()
    {
    }

    public QuestItemRef(int itemTypeUID, int count)
    {
        this.itemTypeUID = itemTypeUID;
        this.count = count;
    }

    public QuestItemRef(QuestItemRef other)
    {
        itemTypeUID = other.itemTypeUID;
        count = other.count;
    }

    /// <summary>
    /// The item type and the count, e.g. "12 x 3".
    /// </summary>
    public override string ToString()
    {
        return itemTypeUID + " x " + count;
    }
}
