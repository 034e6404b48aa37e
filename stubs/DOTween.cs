// Stand-in for DOTween (DG.Tweening), written from the scripts' calls: linear tweens of transform values played
// by UnityPlayer.Frame, OnComplete, DOComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public delegate void TweenCallback();

public class Tween
{
    internal static readonly List<Tween> s_running = new List<Tween>();
    internal readonly Transform m_target;
    readonly Vector3 m_from;
    readonly Vector3 m_to;
    readonly float m_duration;
    readonly Action<Vector3> m_set;
    float m_elapsed;
    TweenCallback m_onComplete;

    internal Tween(Transform target, Vector3 from, Vector3 to, float duration, Action<Vector3> set)
    {
        m_target = target;
        m_from = from;
        m_to = to;
        m_duration = duration;
        m_set = set;
        s_running.Add(this);
    }

    public Tween OnComplete(TweenCallback action)
    {
        m_onComplete = action;
        return this;
    }

    internal static void Step(float dt)
    {
        foreach (Tween t in s_running.ToArray())
        {
            if (!s_running.Contains(t))
                continue;
            if (!t.m_target)
                s_running.Remove(t);
            else if ((t.m_elapsed += dt) >= t.m_duration)
                t.Complete();
            else
                t.m_set(t.m_from + (t.m_to - t.m_from) * (t.m_elapsed / t.m_duration));
        }
    }

    /// <summary>Sets the end value and calls OnComplete; false when the tween was not running.</summary>
    internal bool Complete()
    {
        if (!s_running.Remove(this))
            return false;
        m_set(m_to);
        m_onComplete?.Invoke();
        return true;
    }
}

public static class ShortcutExtensions
{
    public static Tween DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
    {
        return new Tween(target, target.anchoredPosition3D, endValue, duration, v => target.anchoredPosition3D = v);
    }

    public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
    {
        return new Tween(target, target.localScale, endValue, duration, v => target.localScale = v);
    }

    public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
    {
        return new Tween(target, target.localPosition, endValue, duration, v => target.localPosition = v);
    }

    public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
    {
        return new Tween(target, target.eulerAngles, endValue, duration, v => target.eulerAngles = v);
    }

    /// <summary>Finishes the target's running tweens at once; returns how many.</summary>
    public static int DOComplete(this Transform target)
    {
        int n = 0;
        foreach (Tween t in Tween.s_running.ToArray())
        {
            if (t.m_target == target && t.Complete())
                n++;
        }
        return n;
    }
}
