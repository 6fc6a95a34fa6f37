using System;

/// <summary>
/// A road of the world map between two nodes: whether it is locked, its conversation and the
/// person met on it.
/// </summary>
[Serializable]
public class WayCellData
{
    public int first;
    public int second;
    public bool locked;
    public ConversationData conversation = new ConversationData();
    public PersonRef person = new PersonRef();

    public void SetLock()
    {
        locked = true;
    }

    public void Unlock()
    {
        locked = false;
    }
}
