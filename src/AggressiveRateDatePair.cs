/*
 * Pairs a date with an aggression probability from 0 to 1. The comparison operators compare only
 * the dates, so a list of pairs can be sorted in date order.
 */
using System;
using UnityEngine;

[Serializable]
public class AggressiveRateDatePair
{
    public const float DefaultRate = 0.5f;

    public DateTimeUnityEditor date;
    [Range(0, 1)] public float rate = DefaultRate;

    public static bool operator <(AggressiveRateDatePair c1, AggressiveRateDatePair c2)
    {
        return c1.date.SystemDateTime < c2.date.SystemDateTime;
    }

    public static bool operator >(AggressiveRateDatePair c1, AggressiveRateDatePair c2)
    {
        return c1.date.SystemDateTime > c2.date.SystemDateTime;
    }
}
