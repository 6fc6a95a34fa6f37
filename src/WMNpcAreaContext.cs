/*
 * Editor-side settings for one NPC area, copied field by field into WMNpcArea.Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WMNpcAreaContext
{
    public EGameContentFlags contentFlag = EGameContentFlags.Base;
	public List<OrganizationQuota> organizationQuotas;

	public DateTimeUnityEditorSpan rechargeTime;
    public DateTimeUnityEditorSpan rechargeTimeRnd;

    /// <summary>
    /// Scale factors for the global recharge time and spread that WMNpcArea.Sleep uses.
    /// </summary>
    [Range(0, 5)] public float rechargeTimeRate = 1;
    [Range(0, 5)] public float rechargeTimeSpreadRate = 1;

    [Obsolete] [HideInInspector] public Reputation reputation;

    [Range(-3, 3)] public int offsetPlayerLevelForFight;
    public ENpcAreaLandscape landscapeType;

    public List<AggressiveRateDatePair> aggressiveRateList;

    [HideInInspector] public Vector3 position;
    [HideInInspector] public Quaternion rotation;
    [HideInInspector] public Vector2 ellipseAxles = new Vector2(3, 5);
    [HideInInspector] public int id;
    [HideInInspector] public string name;

	public WMNpcAreaContext()
	{
	}

	/// <summary>
	/// Shallow copy; lists such as the quotas and the rates stay shared with the original.
	/// </summary>
	public WMNpcAreaContext GetCopy()
	{
		return (WMNpcAreaContext)MemberwiseClone();
	}
}
