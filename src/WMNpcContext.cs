/*
 * Template for one world-map NPC, covering timing, scenes, persons, organization and station, read
 * by WMNpc.Init. Clone copies the scene arrays element by element and rebuilds persons and quota
 * through their own Clone and copy constructor, while other references stay shared.
 */
using System;
using UnityEngine;

[Serializable]
public class WMNpcContext : BaseContext, ICloneable
{
	[Range(0, 1)]
	public float activeTimeFactor = 1;

	[Range(1, 10)]
	public int cloneQuantity = 1;

	//Context
	[Header("Activity time:")]
	public DateTimeUnityEditorSpan lifeTime = new DateTimeUnityEditorSpan(1, 0, 0);
	public DateTimeUnityEditorSpan lifeRndTime = new DateTimeUnityEditorSpan(0, 0, 0);

	public float passPriceMax = 100;
	public float passPriceMin = 20;

	public DateTimeUnityEditorSpan updateRndTime = new DateTimeUnityEditorSpan(0, 0, 3);
	public DateTimeUnityEditorSpan updateTime = new DateTimeUnityEditorSpan(0, 0, 5);

	//Scenes
	[Header("Action scenes:")] 
	public GameActionSceneAsset[] actionSceneArray;
	public GameActionSceneAsset[] actionSceneArrayObstacle;
	public GameActionSceneAsset[] actionSceneArrayChase;

	public ConversationData conversation;

	[Multiline]
	public string description;

    [HideInInspector] public string name;

    [HideInInspector] public string sguid;
    public PersonRefFList persons;

    public int randomizeStationPersons;

	[Header("Common:")]
	public OrganizationRef organization;

	public int meetCounter;

	public bool isVisibleOnMap;
	public bool isAggressive;
    public bool isStoryLine;
    public string shortDescription;
    public StationNpcAsset stationNpcAsset;
    public PersonRefFList stationPersons;
    public PersonQuota personQuota;

    [Multiline]
    public string toolTip;
	public PrefabRef wmNpcView;

	public WMNpcContext()
	{
	}

	/// <summary>
	/// Loads the station prefab on every read and returns the result of the town context's GetCopy.
	/// </summary>
	public WorldMapTownContext TownContext
	{
		get
		{
			// A station asset that can't be loaded (logged) gives no town.
			var go = Preloader.LoadPrefab(stationNpcAsset.uri);
			if (go == null)
			{
				return null;
			}
			var townHolder = go.GetComponent<WorldMapTownHolder>();
			var ctx = townHolder.Context;
			return ctx.GetCopy();
		}
	}

    /// <summary>
    /// Copies element by element into a new array of equal length; srcArray must not be null.
    /// </summary>
    private GameActionSceneAsset[] GetArrayCopy(GameActionSceneAsset[] srcArray)
    {
        var newAsset = new GameActionSceneAsset[srcArray.Length];
        Array.Copy(srcArray, newAsset, newAsset.Length);
        return newAsset;
    }

    #region ICloneable implementation

    public object Clone()
    {
        var ret = (WMNpcContext)MemberwiseClone();
        ret.persons = persons.Clone();
        ret.personQuota = new PersonQuota(personQuota);
        ret.actionSceneArray = GetArrayCopy(actionSceneArray);
        ret.actionSceneArrayObstacle = GetArrayCopy(actionSceneArrayObstacle);
        ret.actionSceneArrayChase = GetArrayCopy(actionSceneArrayChase);
        return ret;
    }

    #endregion

    /// <summary>
    /// Derived from visibility alone: visible NPCs count as not aggressive and hidden ones as
    /// aggressive, and isAggressive is not consulted.
    /// </summary>
    public EAreaAggressiveType AggressiveType
    {
        get { return isVisibleOnMap ? EAreaAggressiveType.NotAggressive : EAreaAggressiveType.Aggressive;}
    }
}
