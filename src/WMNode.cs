/// <summary>
/// A node of the world map as a game plays it: the NPC town on it, if any, and whether its view
/// must be redrawn.
/// </summary>
public class WMNode
{
    public readonly int id;

    public WMNode(int id)
    {
        this.id = id;
    }

    public bool IsDirty { get; set; }

    public WorldMapTownContext NpcTown { get; private set; }

    public void CreateNpcTown(WorldMapTownContext town)
    {
        NpcTown = town;
        IsDirty = true;
    }

    public void ClearNpcTown()
    {
        NpcTown = null;
        IsDirty = true;
    }
}
