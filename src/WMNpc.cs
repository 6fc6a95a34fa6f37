/*
 * Holds the runtime state of one world-map NPC built from a WMNpcContext. Init copies the template
 * values, sets up persons and station places, and picks action scene names for the player's level
 * plus the manager's fight offset. TakePlaceInArea schedules the finish and next-update dates and
 * puts the NPC on a node. Update re-picks scenes once updateDate passes, or sooner when the
 * current scene has fallen too far below the player's level. Meetings count down a meet counter
 * that finishes the NPC, and Destroy releases its persons and location from the person pool.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using Core;
using Kingmaker.Localization;
using Newtonsoft.Json;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class WMNpc
{
    /// <summary>
    /// Its string GUID keys this NPC's location in the person pool, both when Init creates places
    /// and when Destroy removes the location.
    /// </summary>
    public GuidContext uid;
	
    //context
    public float passPriceMin, passPriceMax;

    [JsonProperty, SerializeField] private bool _isOnRoad;
    [JsonProperty, SerializeField] private bool _disableUpdateByGameLevel;
    /// <summary>
    /// Copied from the context in Init; it must exceed a fresh random value for the NPC to count as
    /// on the road.
    /// </summary>
    public float activeTimeFactor;

    [JsonProperty, SerializeField] private PersonRefFList _persons;
    [NonLocalizable]
    public string name, sguid;
    [JsonProperty, SerializeField]
    private string _description;
    [SerializeField, JsonProperty]
    private string _shortDescription;
    public OrganizationRef organization;
    public ConversationData conversation;

    public PrefabRef wmNpcView;

    public string toolTip;
    /// <summary>
    /// Base spans and their random spreads; TakePlaceInArea and _Update turn them into finishDate
    /// and updateDate through MathHelper.GetTimeSpanWithSpread.
    /// </summary>
    public TimeSpan updateTime, updateRndTime, lifeTime, lifeRndTime;
    public DateTime finishDate, updateDate;
    public int dialogSeed;

    //Scenes:
    [SerializeField, JsonProperty] private string[] _actionSceneArray;
    [SerializeField, JsonProperty] private string[] _actionSceneObstacleArray;
    [SerializeField, JsonProperty] private string[] _actionSceneChaseArray;
    
    [Serializable]
    public class SceneWithKind
    {
        public string station;
        public string action;
    }

    [JsonProperty, SerializeField] private SceneWithKind _actionScene = new SceneWithKind();
    [JsonProperty, SerializeField] private SceneWithKind _actionSceneObstacle = new SceneWithKind();
    [JsonProperty, SerializeField] private SceneWithKind _actionSceneChase = new SceneWithKind();
    
    [SerializeField, JsonProperty] private bool _isFinished;
    [JsonProperty, SerializeField] private bool _isVisibleOnMap;
    [SerializeField, JsonProperty] private bool _isAggressive;
    /// <summary>
    /// Meetings left before the NPC finishes; a value of zero means MakeMeeting never finishes it.
    /// </summary>
    [JsonProperty, SerializeField] private int _meetCounter;
    [HideInInspector] public bool isReusable = true;
    /// <summary>
    /// Sorted distinct levels of every action scene added by _FillActionSceneList, filled from all
    /// three scene kinds into this one list.
    /// </summary>
    [SerializeField, JsonProperty] public List<int> _levelList = new List<int>();

    public WMNpc()
    {
        uid = new GuidContext();
    }

    /// <summary>
    /// Static initializers run in textual order, so this count must stay above the two arrays that
    /// are sized by it.
    /// </summary>
    private static readonly int _fractionQuantity = Enum.GetNames(typeof(EFraction)).Length;
    private static readonly string[] _defDescriptionList = new string[_fractionQuantity];
    private static readonly string[] _defShortDescriptionList = new string[_fractionQuantity];

    public bool IsActionSceneArrayEmpty
    {
        get { return _actionSceneArray.Length == 0; }
    }

    public SceneWithKind CurrentScene
    {
        get { return _actionScene; }
    }

    public SceneWithKind CurrentSceneObstacle
    {
        get { return _actionSceneObstacle; }
    }

    public SceneWithKind CurrentSceneChase
    {
        get { return _actionSceneChase; }
    }

    public SceneWithKind CurrentSceneRacing
    {
        get { return _actionScene; }
    }


    public bool IsFinished
    {
        get { return _isFinished; }
    }

    public bool IsAggressive
    {
        get { return _isAggressive; }
    }

    public bool IsVisibleOnMap
    {
        get { return _isVisibleOnMap; }
    }

    public int MeetCounter
    {
        get { return _meetCounter; }
    }

    public bool IsReusable
    {
        get { return isReusable; }
        set { isReusable = value; }
    }

    public bool DisableUpdateByGameLevel
    {
        get { return _disableUpdateByGameLevel; }
        set { _disableUpdateByGameLevel = value; }
    }

    public string ShortDescription
    {
        get { return _shortDescription; }
    }

    public string Description
    {
        get { return _description; }
    }

    public bool HasPersons
    {
        get { return (Persons != null && Persons.Count > 0); }
    }

    public void TakePlaceInArea(int nodeId, WMNpcContext npcContext)
    {
        // Both dates are measured from the current game date, so placing the NPC again restarts
        // its lifetime and its update cycle.
        var date = Game.timeLine.Date;
        finishDate = date + MathHelper.GetTimeSpanWithSpread(lifeTime, lifeRndTime);
        updateDate = date + MathHelper.GetTimeSpanWithSpread(updateTime, updateRndTime);

        CreatePersonIfNeed();
        Game.wmNodeManager.CreateNpcTown(nodeId, npcContext);
        IsOnRoad = true;
    }

    /// <summary>
    /// Example with meetCounter 3: the first two meetings take it to 2 and then 1, and the third
    /// marks the NPC finished and leaves 0. Later meetings only keep it visible.
    /// </summary>
    public void MakeMeeting()
    {
        _isVisibleOnMap = true;
        if (_meetCounter == 0)
        {
            return;
        }

        if (_meetCounter == 1)
        {
            _isFinished = true;
        }
        _meetCounter--;
    }

    public void CreatePersonIfNeed()
    {
        //delete person that not exists from persons
        while (HasPersons)
        {
            // Only stale entries at the front are pruned; the loop stops at the first person still
            // in the pool, so missing persons further back stay in the list.
            var personUid = Persons[0].personUID;
            if (!Game.personPool.PersonExists(personUid))
            {
                Persons.Remove(Persons[0]);
            }
            else
            {
                break;
            }
        }

        if (!HasPersons)
        {
            // The membership checks run in this order and the first match wins; an organization
            // outside all four gets the Trader set.
            var set = "Trader";
            if (organization.IsPartOf("U.S."))
            {
                set = "UnionBoss";
            }
            else if (organization.IsPartOf("C.S."))
            {
                set = "ConfederateBoss";
            }
            else if (organization.IsPartOf("Bandits"))
            {
                set = "BanditBoss";
            }
            else if (organization.IsPartOf("Indians"))
            {
                set = "IndianBoss";
            }
            
            // The new person is bound to this NPC's organization and becomes the list's only
            // entry.
            var person = Game.personPool.GeneratePersonBySet(set, 1, 200);
            person.org = new OrganizationRef(organization);
            Persons.Add(new PersonRef(person.UID));
        }
    }

    private void _Update()
    {
        // The next refresh is rescheduled first, so Update returns false again until the new date
        // arrives.
        updateDate = Game.timeLine.Date + MathHelper.GetTimeSpanWithSpread(updateTime, updateRndTime);

        // Scene level follows the player's level shifted by the manager's fight offset.
        var npcLevel = Game.player.Level + Game.wmNpcManager.FightLevelOffset;
        _actionScene.action = GetActionScene(npcLevel, EActionSceneType.Obstacle);
        _actionSceneObstacle.action = GetActionScene(npcLevel, EActionSceneType.Obstacle);
        _actionSceneChase.action = GetActionScene(npcLevel, EActionSceneType.Chase);

        // This reads the first entry, so Persons must hold at least one person when it runs.
        if (!Game.personPool.PersonExists(Persons[0].personUID))
        {
            Debug.LogError("Person " + Persons[0].personUID + " doesn't exist!");
        }
    }

    private void _CheckIsOnRoad()
    {
        // A higher activeTimeFactor makes being on the road more likely, since the factor must
        // exceed a fresh random value.
        IsOnRoad = activeTimeFactor > Game.random.Value;
    }

    public bool IsOnRoad
    {
        get { return _isOnRoad; }
        private set { _isOnRoad = value; }
    }

    public PersonRefFList Persons
    {
        get { return _persons; }
    }

	public void Init(WMNpcContext context, PersonRefFList persons = null, bool strictLevelChoice = true)
	{
        name = context.name;
        organization = context.organization;
        activeTimeFactor = context.activeTimeFactor;
        lifeTime = context.lifeTime.SystemTimeSpan;
        lifeRndTime = context.lifeRndTime.SystemTimeSpan;
        updateTime = context.updateTime.SystemTimeSpan;
        updateRndTime = context.updateRndTime.SystemTimeSpan;
        conversation = context.conversation;
        wmNpcView = context.wmNpcView;
        toolTip = context.toolTip;
        passPriceMin = context.passPriceMin;
        passPriceMax = context.passPriceMax;
        _meetCounter = context.meetCounter;
        _isVisibleOnMap = context.isVisibleOnMap;
        _isAggressive = context.isAggressive;
        sguid = context.sguid;
        _description = context.description;
        _shortDescription = context.shortDescription;

        // SetStation must run before the station check below, which adds quota persons only for a
        // non-aggressive NPC that has a station.
        SetStation(context, name);

        // Passed-in persons come first, so the tooltip fallback at the end takes its name from
        // them ahead of the context's persons.
        _persons = persons != null ? persons.Clone() : new PersonRefFList();
        _persons.AddRange(context.persons.Clone());

	    var personList = context.stationPersons.Clone();

	    if (!IsAggressive && !string.IsNullOrEmpty(_actionScene.station))
	    {
            //get persons with roles
            var rndPersons = Game.personPool.GetPersonsByQuota(context.personQuota);
            personList.AddRange(rndPersons);
	    }
        
        // Each station person gets a place in the person-pool location keyed by this NPC's GUID,
        // and Destroy later removes that location.
        var npcLocation = Game.personPool.GetNpcLocation(uid.strGuid);
        foreach (var personRef in personList)
        {
            npcLocation.CreatePlace(personRef);
        }

        // Filling these arrays also adds their scene levels to _levelList.
        _actionSceneArray = _FillActionSceneList(context.actionSceneArray);
        _actionSceneObstacleArray = _FillActionSceneList(context.actionSceneArrayObstacle);
        _actionSceneChaseArray = _FillActionSceneList(context.actionSceneArrayChase);

        var npcLevel = Game.player.Level + Game.wmNpcManager.FightLevelOffset;
        // With strictLevelChoice false, a kind that has no scene at exactly npcLevel falls back to
        // the nearest level instead of an empty name.
        _actionScene.action = _GetActionSceneByLevel(npcLevel, _actionSceneArray, strictLevelChoice);
        _actionSceneObstacle.action = _GetActionSceneByLevel(npcLevel, _actionSceneObstacleArray, strictLevelChoice);
        _actionSceneChase.action = _GetActionSceneByLevel(npcLevel, _actionSceneChaseArray, strictLevelChoice);
        
        // A tooltip given in the context wins; otherwise the first person's localized name is
        // used.
        if (string.IsNullOrEmpty(toolTip) && _persons != null && _persons.Count > 0)
        {
            toolTip = _persons[0].LocalizedName;
        }
	}

    public void ClearNpcTown(int nodeId)
    {
        // An unknown node id is ignored.
        var currNode = Game.wmNodeManager.GetNode(nodeId);
        if (currNode == null)
        {
            return;
        }

        currNode.ClearNpcTown();
    }

    /// <summary>
    /// Persons already gone from the pool or already dead are skipped and the rest are destroyed;
    /// then the list is emptied and the NPC's location removed.
    /// </summary>
    public void Destroy()
    {
        //destroy all persons
        foreach (var personRef in Persons)
        {
            if (!Game.personPool.PersonExists(personRef.personUID))
            {
                // this person was already destroyed
                continue;
            }
            var person = Game.personPool.PersonById(personRef.personUID);
            if (person != null && person.status != Person.EStatus.Dead)
            {
                Game.personPool.DestroyPerson(personRef.personUID);
            }
        }
        Persons.Clear();

        Game.personPool.RemoveNpcLocation(uid.strGuid);
    }

    private string[] _FillActionSceneList(GameActionSceneAsset[] sceneArray)
    {
        var sList = new List<string>();
        // A missing array gives an empty array rather than null, so later lookups can read its
        // Length.
        if (sceneArray == null)
        {
            return sList.ToArray();
        }

        for (int i = 0, iMax = sceneArray.Length; i < iMax; i++)
        {
            var asset = sceneArray[i];
            // Null assets and assets without a scene description are dropped, so the result can be
            // shorter than the input.
            if (asset == null)
            {
                continue;
            }
            var ctx = Game.sceneDescription.GetSceneContext(asset.name);
            if (ctx == null)
            {
                continue;
            }
            var level = (int) ctx.level;
            
            // Example: scene levels 3, 1, 3 add 3 and 1 once each, and sorting leaves _levelList
            // as 1, 3.
            var index = _levelList.FindIndex(x => x == level);
            if (index == -1)
            {
                _levelList.Add(level);
            }
            // The stored name is the key later passed to GetSceneContext when scenes are picked by
            // level.
            sList.Add(ctx.SceneNameOrPrefabPath);
        }

        _levelList.Sort();

        return sList.ToArray();
    }

    public bool HasBattleOldVersion()
    {
        return !string.IsNullOrEmpty(CurrentScene.action);
    }

    public bool HasBattleObstacle()
    {
        return !string.IsNullOrEmpty(CurrentSceneObstacle.action);
    }

    public bool HasBattleChase()
    {
        return !string.IsNullOrEmpty(CurrentSceneChase.action);
    }

    /// <summary>
    /// Refreshes when updateDate has been reached or when the current scene has fallen behind the
    /// player's level, and returns whether a refresh ran.
    /// </summary>
    public bool Update()
    {
        if (updateDate > Game.timeLine.Date && !_NeedUpdateByPlayerLevel())
        {
            return false;
        }

        _Update();
        return true;
    }

    private bool _NeedUpdateByPlayerLevel()
    {
        // WMNpcArea.WakeUp sets this flag for a fixed-duration NPC, which is then never refreshed
        // for level.
        if (_disableUpdateByGameLevel)
        {
            return false;
        }

        if (_actionScene == null || string.IsNullOrEmpty(_actionScene.action))
        {
            return false;
        }
        // A scene name with no description forces a refresh.
        var sceneCtx = Game.sceneDescription.GetSceneContext(_actionScene.action);
        if (sceneCtx == null)
        {
            return true;
        }
        // Example: player level 5 gives a threshold of 4, so a level-3 scene triggers a refresh
        // and a level-4 scene does not.
        return ((int)sceneCtx.level < (Game.player.Level - 1));
    }

    private void SetStation(WMNpcContext context, string npcName)
    {
        var assetPath = context.stationNpcAsset.uri;

        //station for npc is not mandatory
        if (string.IsNullOrEmpty(assetPath))
        {
            return;
        }

        var go = Preloader.LoadPrefab(assetPath, npcName);

        // If the prefab does not load, the station stays unset.
        if ((bool)go)
        {
            var townHolder = go.GetComponent<WorldMapTownHolder>();
            var townCtx = townHolder.Context;

            // Only the station name is stored, taken from the scene asset of the town context on
            // the prefab's WorldMapTownHolder.
            _actionScene.station = townCtx.sceneAsset.name;
        }
    }

    public enum EActionSceneType
    {
        [Obsolete]
        OldVersion,
        Obstacle,
        Chase,
    }

    /// <summary>
    /// Tries an exact match at level, then at level - 1 when level is positive, both with strict
    /// choice. Example: level 4 with scenes only at level 3 returns a level-3 scene, while scenes
    /// only at level 5 give an empty string.
    /// </summary>
    public string GetActionScene(int level, EActionSceneType type = EActionSceneType.Obstacle)
    {
        //сразу же мы должны узнать, что же конкретно нам надо, какой тип РС хотим.
        string[] sceneArray = null;
        switch (type)
        {
            case EActionSceneType.Obstacle: sceneArray = _actionSceneObstacleArray; break;
            case EActionSceneType.Chase: sceneArray = _actionSceneChaseArray; break;
        }

        var sceneName = _GetActionSceneByLevel(level, sceneArray);
        if (sceneName != string.Empty)
        {
            return sceneName;
        }
        if (level > 0)
        {
            sceneName = _GetActionSceneByLevel(level - 1, sceneArray);
            if (sceneName != string.Empty)
            {
                return sceneName;
            }
        }
        return sceneName;
    }

    private string _GetActionSceneByLevel(int level, string[] sceneArray, bool strictLevelChoice = true)
    {
        // ind tracks the scene with the smallest level distance and keeps the first one on a tie;
        // it is used only when strict choice is off.
        var ind = -1;
        int minDelta = Int32.MaxValue;

        var sceneList = new List<string>();

        // sceneArray must not be null here.
        for (int i = 0, iMax = sceneArray.Length; i < iMax; i++)
        {
            var sceneCtx = Game.sceneDescription.GetSceneContext(sceneArray[i]);
            if (sceneCtx == null)
            {
                continue;
            }
            if ((int)sceneCtx.level == level)
            {
                sceneList.Add(sceneArray[i]);
            }

            var sceneLevel = (int) sceneCtx.level;
            var delta = Mathf.Abs(level - sceneLevel);
            if (delta < minDelta)
            {
                minDelta = delta;
                ind = i;
            }
        }

        if (sceneList.Count == 0)
        {
            if (ind != -1 && !strictLevelChoice)
            {
                return sceneArray[ind];
            }
            return string.Empty;
        }

        // Uniform pick among exact matches; the clamp keeps a random value of exactly 1 inside the
        // list. Example: three matches and 0.7 give floor(2.1) = 2, the third scene.
        var rInd = (int)Mathf.Floor(Game.random.Value * sceneList.Count);
        rInd = Mathf.Clamp(rInd, 0, sceneList.Count - 1);
        return sceneList[rInd];
    }

    /// <summary>
    /// Fills the static per-faction tables, indexed by EFraction value, that all instances share;
    /// any other faction slots stay null.
    /// </summary>
    public static void FillDefaultDescriptionList(GameSceneContextListHolder holder)
    {
        _defDescriptionList[(int)EFraction.Civilian] = holder.civilDescr;
        _defDescriptionList[(int)EFraction.Indian] = holder.nativesDescr;
        _defDescriptionList[(int)EFraction.Bandit] = holder.banditsDescr;
        _defDescriptionList[(int)EFraction.Union] = holder.unionsDescr;
        _defDescriptionList[(int)EFraction.Confederate] = holder.confDescr;

        _defShortDescriptionList[(int)EFraction.Civilian] = holder.civilDescrShort;
        _defShortDescriptionList[(int)EFraction.Indian] = holder.nativesDescrShort;
        _defShortDescriptionList[(int)EFraction.Bandit] = holder.banditsDescrShort;
        _defShortDescriptionList[(int)EFraction.Union] = holder.unionsDescrShort;
        _defShortDescriptionList[(int)EFraction.Confederate] = holder.confDescrShort;
    }
}
