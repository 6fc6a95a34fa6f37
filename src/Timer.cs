using System;
using UnityEngine;

/// <summary>
/// Counts Duration seconds of the time given to Update while enabled. At the end it calls its
/// callback and either starts over (isLoop) or turns itself off.
/// </summary>
public class Timer
{
    private readonly Action _callback;
    private bool _enable;
    private float _time;

    public bool isLoop;

    public Timer(float duration, Action callback)
    {
        Duration = duration;
        _callback = callback;
    }

    public Timer(float duration, bool enable)
    {
        Duration = duration;
        Enable = enable;
    }

    public float Duration { get; private set; }

    /// <summary>
    /// Turning the timer on starts it from zero; turning on a running timer changes nothing.
    /// </summary>
    public bool Enable
    {
        get { return _enable; }
        set
        {
            if (value && !_enable)
            {
                _time = 0;
            }
            _enable = value;
        }
    }

    /// <summary>
    /// How far the timer has run, from 0 to 1.
    /// </summary>
    public float Progress
    {
        get { return Duration > 0 ? Mathf.Clamp01(_time / Duration) : 1; }
    }

    public void Update(float dt)
    {
        if (!_enable)
        {
            return;
        }
        _time += dt;
        if (_time < Duration)
        {
            return;
        }
        if (isLoop)
        {
            _time -= Duration;
        }
        else
        {
            _enable = false;
        }
        if (_callback != null)
        {
            _callback();
        }
    }
}
