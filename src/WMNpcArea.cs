/*
 * Drives one world-map area that hosts at most one NPC at a time and cycles between Sleep and
 * Active. Init copies a WMNpcAreaContext, collects the map nodes inside the area's rotated ellipse
 * and takes the first of them as the NPC's node. Each Update wakes the area once wakeUpDate
 * passes, asking the WMNpcManager for a free NPC of a faction rolled from the organization quotas.
 * It puts the NPC back to sleep when its lifetime ends, when it is finished, or when it has an
 * organization but no battle scene. Sleep schedules the next wake-up from global recharge
 * modifiers scaled by the area's rates and tears the NPC down.
 */
using System;
using System.Collections.Generic;
using Core;
using Newtonsoft.Json;
using UnityEngine;

[Serializable]
public class WMNpcArea
{
	/// <summary>
	/// Node the NPC stands on; it stays -1 until ChangeLocation finds a node in selectedNodeList.
	/// </summary>
	public int takedNodeId;
    public string name;
	
    public EGameContentFlags contentFlag;
    [JsonIgnore] public Vector3 position;
    [JsonIgnore] public Quaternion rotation;
    [JsonIgnore] public Vector2 ellipseAxles = new Vector2(3, 5);
    
    public List<int> selectedNodeList = new List<int>();

    public WMNpc wmNpc;

    /// <summary>
    /// Multipliers applied to the global recharge time and spread from SpecialModifiers when the
    /// area goes to sleep.
    /// </summary>
    public float rechargeTimeRate;
    public float rechargeTimeSpreadRate;

    public TimeSpan rechargeTime, rechargeTimeRnd;
    public DateTime wakeUpDate;

	public List<OrganizationQuota> organizationQuotas;
    [JsonProperty] private OrganizationRef _currentOrg;

    public ENpcAreaState state;

    public int offsetPlayerLevelForFight;
    public ENpcAreaLandscape landscapeType;

    /// <summary>
    /// Kept sorted by date so that UpdateAggressiveType can stop at the first pair not yet passed.
    /// </summary>
    public List<AggressiveRateDatePair> aggressiveRateList;
    public EAreaAggressiveType aggressiveType;

    private bool _showActionScenes;
    private bool _showTimeParams;

    [NonSerialized] private Vector3[] _ellipsePointArray;
    [NonSerialized] private Color _color;
    [NonSerialized] private bool _isInit;
    [NonSerialized] private Vector3[] _linePoints;
    public const int EllipseResolution = 50;
    private const int _lineThick = 8;

    public enum ENpcAreaState
    {
        Active,
        Sleep,
        NotUsed,
    }

    public WMNpcArea()
    {
        takedNodeId = -1;
        organizationQuotas = new List<OrganizationQuota>();
        _currentOrg = new OrganizationRef();
    }

	public void Init(WMNpcAreaContext context)
	{
        contentFlag = context.contentFlag;
	    position = context.position;
        rotation = context.rotation;
        ellipseAxles = context.ellipseAxles;
        name = context.name;
		rechargeTime = context.rechargeTime.SystemTimeSpan;
        rechargeTimeRnd = context.rechargeTimeRnd.SystemTimeSpan;
		// The area keeps the context's own quota list rather than a separate one.
		organizationQuotas = context.organizationQuotas;

        CurrentFraction = _getOrgByQuotas();

	    // Starting at the timeline's start date makes the area due to wake on its first Update.
	    wakeUpDate = GameTimeLine.startDate;

        rechargeTimeRate = context.rechargeTimeRate;
        rechargeTimeSpreadRate = context.rechargeTimeSpreadRate;

        offsetPlayerLevelForFight = context.offsetPlayerLevelForFight;
        landscapeType = context.landscapeType;

        //clone and sort aggressiveRateList
	    if (context.aggressiveRateList != null)
	    {
	        // A new list holding the same pair objects, so sorting it leaves the context's order
	        // alone.
	        aggressiveRateList = new List<AggressiveRateDatePair>();
	        foreach (var p in context.aggressiveRateList)
	        {
	            aggressiveRateList.Add(p);
	        }

	        if (aggressiveRateList.Count > 0)
	        {
	            aggressiveRateList.Sort((x, y) => { return x < y ? -1 : x > y ? 1 : 0; });
	        }
	    }

        state = ENpcAreaState.Sleep;

        // Nodes must be collected before ChangeLocation runs, because it takes the first collected
        // node.
        FillNodeList();
        ChangeLocation();
    }

    /// <summary>
    /// Without a rate table the area is never aggressive.
    /// </summary>
    public void UpdateAggressiveType()
    {
        //функция выполняет расчет агрессивности в зависимости от даты и выставленных коэффициентов.
        //выбор делаем с помощью генератора псевдослучайных чисел.
        if (aggressiveRateList == null || aggressiveRateList.Count == 0)
        {
            aggressiveType = EAreaAggressiveType.NotAggressive;
            return;
        }

        // Example: a current rate of 0.4 with a difficulty value of 0.25 becomes 0.5 after the
        // difficulty scaling, and the area is then aggressive when the random value is below 0.5.
        var probability = AggressiveRateDatePair.DefaultRate;//0,5/

        //перебираем список, находим подходящий год, берем нормирующий коэффициент на пару данный.
        foreach (var p in aggressiveRateList)
        {
            // With pairs dated A < B < C and today between B and C, the rate of B is used; before
            // A the default stays.
            if (p.date.SystemDateTime < Game.timeLine.Date)
            {
                probability = p.rate;
            }
            else
            {
                break;
            }
        }

        //добавим к коэффициенту, еще коэфициент из хардкора.
        probability += probability * Game.player.DifficultyValue(EHardcoreOptions.NPCAggressionLevel);

        //выбираем. чем выше коэффициент - тем скорее вернется ИСТИНА
        aggressiveType = (Game.random.Value < probability) ? EAreaAggressiveType.Aggressive : EAreaAggressiveType.NotAggressive;
    }

    #region accessors

    public bool IsSleep
    {
        get { return state == ENpcAreaState.Sleep; }
    }

    public bool IsEmpty
    {
        get { return wmNpc == null; }
    }

    /// <summary>
    /// A live NPC's own flag takes precedence over the area's rolled aggressiveType.
    /// </summary>
    public bool IsAggressive
    {
        get
        {
            if (wmNpc != null)
            {
                return wmNpc.IsAggressive;
            }

            return aggressiveType == EAreaAggressiveType.Aggressive;
        }
    }

    /// <summary>
    /// Reads the NPC's organization while one is present; the setter changes only the stored value
    /// that is used when the area is empty.
    /// </summary>
    public OrganizationRef CurrentFraction
    {
        get
        {
            if (wmNpc != null)
            {
                return wmNpc.organization;
            }
            return _currentOrg;
        }

        set
        {
            _currentOrg = value;
        }
    }
    #endregion

	public string StateToString()
	{
	    switch (state)
	    {
	        // Shows the whole days left until wake-up; the count turns negative once the wake date
	        // has passed.
	        case ENpcAreaState.Sleep: return state + " " + (wakeUpDate - Game.timeLine.Date).Days + " day(s)";
            default: return state.ToString();
	    }
	}

    /// <summary>
    /// Roulette pick weighted by quota. Example: quotas 1 and 3 sum to 4; a random value of 0.3
    /// minus 0.25 leaves 0.05, and minus 0.75 drops below zero, so the second organization is
    /// chosen.
    /// </summary>
    private OrganizationRef _getOrgByQuotas()
    {
        float percSum = 0;
        organizationQuotas.ForEach(x => percSum += x.quota);
        var randVal = Game.random.Value;
        OrganizationRef curOrganization = null;
        foreach (var quota in organizationQuotas)
        {
            randVal -= quota.quota / percSum;
            if (randVal <= 0)
            {
                curOrganization = quota.org;
                break;
            }
        }

        // If no quota is picked, as with an empty list, an empty OrganizationRef is returned
        // instead of null.
        return curOrganization ?? new OrganizationRef();
    }

    public void Update(WMNpcManager wmNpcManager)
    {
        // Areas that are NotUsed, Dlc1 content, and areas whose feature flag is off (it defaults
        // to on) are skipped entirely.
        if (state == ENpcAreaState.NotUsed)
        {
            return;
        }

        if ((contentFlag & EGameContentFlags.Dlc1) != 0)
        {
            return;
        }

        var watKey = new AreaWhatKey(name);
        if (!Game.featureManager.FeatureValue(watKey, true))
        {
            return;
        }

        if (state == ENpcAreaState.Sleep)
        {
            // A failed wake-up keeps the area asleep with its old wake date, so it tries again on
            // the next Update.
            if (IsTimeWakeUp())
            {
                if (!WakeUp(wmNpcManager))
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }

        if (IsEmpty)
        {
            return;
        }

        if (wmNpc.finishDate <= Game.timeLine.Date)
        {
            Sleep();
            return;
        }

        // A finished NPC is removed only outside an action scene.
        if (wmNpc.IsFinished && !Game.IsAction)
        {
            Sleep();
            return;
        }

        wmNpc.Update();

        var hasBattle = wmNpc.HasBattleOldVersion() || wmNpc.HasBattleObstacle() || wmNpc.HasBattleChase();
        // An NPC with an organization but no battle scene of any kind is put to sleep right after
        // its refresh.
        if (wmNpc.organization.Org != null && !hasBattle)
        {
            Sleep();
            return;
        }
    }

    public void Sleep()
    {
        state = ENpcAreaState.Sleep;

        var modifiersCtx = SpecialModifiers.Context;

        var wmNpcAreaAdditTime = modifiersCtx.baseWMNPCAreaRechargeTime.SystemTimeSpan;
        var wmNpcAreaSpreadTime = modifiersCtx.baseWMNPCAreaRechargeTimeSpread.SystemTimeSpan;

        // Example: a base recharge of 2 days with rechargeTimeRate 1.5 gives 3 days before the
        // spread is applied.
        wmNpcAreaAdditTime = new TimeSpan((long)(wmNpcAreaAdditTime.Ticks * rechargeTimeRate));
        wmNpcAreaSpreadTime = new TimeSpan((long)(wmNpcAreaSpreadTime.Ticks * rechargeTimeSpreadRate));

        var delta = MathHelper.GetTimeSpanWithSpread(wmNpcAreaAdditTime, wmNpcAreaSpreadTime);

        // The wake date is rescheduled even for an empty area, before the early return below.
        wakeUpDate = Game.timeLine.Date.Add(delta).Set0h0m0s0ms();

        if (wmNpc == null)
        {
            return;
        }

        // If the player is inside this NPC's station on the same node, they are sent out before
        // the town is cleared.
        if (Game.IsStation && Game.player.CurrentNodeId == takedNodeId)
        {
            WorldMap.EnterWorldMapOrTown();
        }

	    wmNpc.ClearNpcTown(takedNodeId);
        // Non-reusable NPCs are dropped from the manager; every NPC still has its persons
        // destroyed and is detached from the area.
        if (!wmNpc.IsReusable)
        {
            Game.wmNpcManager.RemoveNpc(wmNpc);
        }
	    wmNpc.Destroy();
        wmNpc = null;

        UpdateNodeView();
    }

    public bool IsTimeWakeUp()
    {
        return wakeUpDate <= Game.timeLine.Date;
    }

    public bool WakeUp(WMNpcManager wmNpcManager, WMNpc newNpc = null, WMNpcContext newNpcContext = null, float duration = 0)
    {
        // An occupied area only logs an error, and its NPC is then overwritten.
        if (!IsEmpty)
        {
            Debug.LogError("Can't wake-up living area");
        }
        //выбираем фракцию. без шукеру или не.
        CurrentFraction = _getOrgByQuotas();

        // A caller-supplied NPC and context are used as given; otherwise the manager picks an NPC
        // for the rolled faction and may set npcContext through the ref.
        var npcContext = newNpcContext;
        if (newNpc == null)
        {
            newNpc = wmNpcManager.GetFreeNpcByOrganization(CurrentFraction, ref npcContext, this);
        }
        if (newNpc == null)
        {
            return false;
        }

        wmNpc = newNpc;
        state = ENpcAreaState.Active;
        wmNpc.TakePlaceInArea(takedNodeId, npcContext);

        // A non-zero duration replaces the lifetime with that many days and stops level-driven
        // refreshes.
        if (MathHelper.IsNotZero(duration))
        {
            wmNpc.finishDate = Game.timeLine.Date + TimeSpan.FromDays(duration);
            wmNpc.DisableUpdateByGameLevel = true;
        }

        UpdateNodeView();
        return true;
    }

    /// <summary>
    /// With no nodes inside the ellipse, takedNodeId keeps its previous value.
    /// </summary>
    public void ChangeLocation()
    {
        if (selectedNodeList.Count == 0)
        {
            return;
        }
        takedNodeId = selectedNodeList[0];
    }

    public void UpdateNodeView()
    {
        var node = Game.wmNodeManager.GetNode(takedNodeId);
        if (node == null)
        {
            return;
        }
        node.IsDirty = true;
    }

    /// <summary>
    /// Shallow copy: only selectedNodeList gets a new list, while wmNpc, _currentOrg, the quotas
    /// and the rate list are shared with the original.
    /// </summary>
    public WMNpcArea GetCopy()
    {
        var ret = (WMNpcArea)MemberwiseClone();
        ret._currentOrg = _currentOrg == null ? new OrganizationRef() : _currentOrg;
        ret.selectedNodeList = new List<int>();
        selectedNodeList.ForEach(x => ret.selectedNodeList.Add(x));

        return ret;
    }

    /// <summary>
    /// Appends, without clearing, the id of each world-map node inside the ellipse given by
    /// ellipseAxles, centered at position and turned by the rotation's yaw.
    /// </summary>
    public void FillNodeList()
    {
        var nodeArray = WorldMap.NodeContextList;
        for (int i = 0, iMax = nodeArray.Count; i < iMax; i++)
        {
            var node = nodeArray[i];
            if (!MathHelper.CheckEntryToEllipse(ellipseAxles, position, rotation.eulerAngles.y, node.position))
            {
                continue;
            }
            selectedNodeList.Add(node.id);
        }
    }

    /// <summary>
    /// Start and destination of the route that contains the occupied node.
    /// </summary>
    public SpanRef Span
    {
        get
        {
            var retSpan = new SpanRef();
            var route = WorldMap.RouteMatrix.GetRouteContainNode(takedNodeId);
            retSpan.First = route.startNodeId;
            retSpan.Second = route.destinationNodeId;
            return retSpan;
        }
    }
}
