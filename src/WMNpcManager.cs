using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The world-map NPC areas and the NPCs that they take their characters from: the areas are made
/// from their contexts, the NPCs from the context lists of each faction; the areas are updated as
/// game time passes.
/// </summary>
public class WMNpcManager
{
    private const string AreasPath = "Database/WorldMap/NpcAreas";
    private const string NpcsPath = "Database/WorldMap/NpcContexts";

    [Serializable]
    public class Data
    {
        public List<WMNpcArea> areas = new List<WMNpcArea>();
        public List<WMNpc> npcs = new List<WMNpc>();
    }

    private Data _data;

    /// <summary>
    /// The fight level offset of the area being updated, or that an NPC is created in.
    /// </summary>
    public int FightLevelOffset { get; private set; }

    public List<WMNpcArea> Areas
    {
        get { return _data.areas; }
    }

    public List<WMNpc> Npcs
    {
        get { return _data.npcs; }
    }

    private static IEnumerable<WMNpcContext> Contexts
    {
        get
        {
            var holder = Preloader.LoadGameObject(NpcsPath).GetComponent<WMNpcContextListHolder>();
            return holder.civilian.Concat(holder.natives).Concat(holder.bandits).Concat(holder.union).Concat(holder.confederate);
        }
    }

    /// <summary>
    /// A new game's areas and NPCs; the game's other managers must be there.
    /// </summary>
    public static Data GetInitData()
    {
        var data = new Data();
        foreach (WMNpcAreaContext context in Preloader.LoadGameObject(AreasPath).GetComponent<WMNpcAreaListHolder>().areas)
        {
            var area = new WMNpcArea();
            area.Init(context.GetCopy());
            data.areas.Add(area);
        }
        foreach (WMNpcContext context in Contexts)
        {
            for (int i = 0; i < context.cloneQuantity; i++)
            {
                var npc = new WMNpc();
                npc.Init((WMNpcContext)context.Clone());
                data.npcs.Add(npc);
            }
        }
        return data;
    }

    /// <summary>
    /// The game's areas and NPCs; an awake area's NPC town is on its node again.
    /// </summary>
    public void Load(Data data)
    {
        _data = data;
        foreach (WMNpcArea area in data.areas.Where(a => !a.IsEmpty))
        {
            Game.wmNodeManager.CreateNpcTown(area.takedNodeId, FindContext(area.wmNpc.name));
        }
    }

    public Data GetSaveData()
    {
        return _data;
    }

    public void Update()
    {
        foreach (WMNpcArea area in _data.areas)
        {
            FightLevelOffset = area.offsetPlayerLevelForFight;
            area.Update(this);
        }
    }

    private static WMNpcContext FindContext(string name)
    {
        return Contexts.FirstOrDefault(c => c.name == name);
    }

    /// <summary>
    /// An NPC of that organization that no area holds, with its context, or null.
    /// </summary>
    public WMNpc GetFreeNpcByOrganization(OrganizationRef org, ref WMNpcContext context, WMNpcArea area)
    {
        WMNpc npc = _data.npcs.FirstOrDefault(n => n.organization.name == org.name && _data.areas.All(a => a.wmNpc != n));
        if (npc != null && context == null)
        {
            context = FindContext(npc.name);
        }
        return npc;
    }

    /// <summary>
    /// Puts a new NPC of that context into the area (in place of its character) for duration days
    /// (0: its own lifetime), with those persons first.
    /// </summary>
    public void CreateNpc(WMNpcAreaAsset areaAsset, WMNpcAsset npcAsset, float duration, PersonRefFList persons, string toolTip, bool strictLevelChoice)
    {
        WMNpcArea area = GetNpcArea(areaAsset);
        WMNpcContext context = FindContext(npcAsset.name);
        if (area == null || context == null)
        {
            Debug.LogError("Can't create NPC " + npcAsset.name + " in area " + areaAsset.name);
            return;
        }
        context = (WMNpcContext)context.Clone();
        FightLevelOffset = area.offsetPlayerLevelForFight;
        var npc = new WMNpc();
        npc.Init(context, persons, strictLevelChoice);
        if (!string.IsNullOrEmpty(toolTip))
        {
            npc.toolTip = toolTip;
        }
        _data.npcs.Add(npc);
        if (!area.IsEmpty)
        {
            area.Sleep();
        }
        area.WakeUp(this, npc, context, duration);
    }

    /// <summary>
    /// Sends the area to sleep if its character is that NPC's; a non-reusable NPC is removed.
    /// </summary>
    public void DeleteNpc(WMNpcAreaAsset areaAsset, WMNpcAsset npcAsset, bool reusable)
    {
        WMNpcArea area = GetNpcArea(areaAsset);
        if (area == null || area.IsEmpty || area.wmNpc.name != npcAsset.name)
        {
            return;
        }
        area.wmNpc.IsReusable = reusable;
        area.Sleep();
    }

    /// <summary>
    /// The area of that name (which a quest's random key "#name" names too), or null (for an
    /// empty name too).
    /// </summary>
    public WMNpcArea GetNpcArea(WMNpcAreaAsset areaAsset)
    {
        return _data.areas.Find(a => a.name == areaAsset.name?.TrimStart('#'));
    }

    public void RemoveNpc(WMNpc npc)
    {
        _data.npcs.Remove(npc);
    }
}
