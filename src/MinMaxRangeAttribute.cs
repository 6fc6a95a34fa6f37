/*
 * Provides a serializable float interval with an inclusive Contains test, and an attribute that
 * holds limits plus a rounding value for Unity inspector fields.
 */
using UnityEngine;
using System;

public class MinMaxRangeAttribute : PropertyAttribute
{
    public float minLimit;
    public float maxLimit;
    /// <summary>
    /// Defaults to 1 when the constructor is not given a value.
    /// </summary>
    public int rounding;

    public MinMaxRangeAttribute(float minLimit, float maxLimit, int rounding = 1)
    {

        this.minLimit = minLimit;
        this.maxLimit = maxLimit;
        this.rounding = rounding;
    }
}

[System.Serializable]
public class MinMaxRange
{
    public float min;
    public float max;

    public MinMaxRange() { }

    public MinMaxRange(MinMaxRange other)
    {
        this.min = other.min;
        this.max = other.max;
    }

    public MinMaxRange(float _min, float _max)
    {
        this.min = _min;
        this.max = _max;
    }

    public bool Contains(float value)
    {
        // Both ends are inclusive: with min 1 and max 3, Contains(1) and Contains(3) are true. If
        // min exceeds max, no value is contained.
        return value >= min && value <= max;
    }
}
