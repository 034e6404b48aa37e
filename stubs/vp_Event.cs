// Stand-in for the UFPS event bus parts src/vp_GlobalEvent.cs lacks (vp_GlobalEventInternal, callbacks, vp_TargetEvent).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public delegate void vp_GlobalCallback();
public delegate void vp_GlobalCallback<T>(T arg1);
public delegate void vp_GlobalCallback<T, U>(T arg1, U arg2);
public delegate void vp_GlobalCallback<T, U, V>(T arg1, U arg2, V arg3);
public delegate R vp_GlobalCallbackReturn<R>();

public enum vp_GlobalEventMode
{
    DONT_REQUIRE_LISTENER,
    REQUIRE_LISTENER
}

public static class vp_GlobalEventInternal
{
    /// <summary>Event name to its list of callbacks, shared by every vp_GlobalEvent class.</summary>
    public static Hashtable Callbacks = new Hashtable();

    public static Exception ShowUnregisterException(string name)
    {
        return new InvalidOperationException("vp_GlobalEvent: cannot unregister from '" + name + "': no callback was ever registered for it.");
    }

    public static Exception ShowSendException(string name)
    {
        return new InvalidOperationException("vp_GlobalEvent: sent '" + name + "' with REQUIRE_LISTENER but nothing listens to it.");
    }
}

[Flags]
public enum vp_TargetEventOptions
{
    DontRequireReceiver = 1
}

/// <summary>Callbacks of one delegate type per target object and event name.</summary>
internal static class vp_TargetEventTable<D> where D : Delegate
{
    private static readonly ConditionalWeakTable<object, Dictionary<string, List<D>>> s_targets = new ConditionalWeakTable<object, Dictionary<string, List<D>>>();

    public static void Register(object target, string name, D callback)
    {
        Dictionary<string, List<D>> names = s_targets.GetOrCreateValue(target);
        List<D> list;
        if (!names.TryGetValue(name, out list))
        {
            list = new List<D>();
            names.Add(name, list);
        }
        list.Add(callback);
    }

    public static void Unregister(object target, string name, D callback)
    {
        Dictionary<string, List<D>> names;
        List<D> list;
        if (s_targets.TryGetValue(target, out names) && names.TryGetValue(name, out list))
        {
            list.Remove(callback);
        }
    }

    /// <summary>A snapshot of the receivers.</summary>
    public static D[] Receivers(object target, string name)
    {
        Dictionary<string, List<D>> names;
        List<D> list;
        return s_targets.TryGetValue(target, out names) && names.TryGetValue(name, out list) ? list.ToArray() : new D[0];
    }
}

public static class vp_TargetEvent
{
    public static void Register(object target, string name, Action callback)
    {
        vp_TargetEventTable<Action>.Register(target, name, callback);
    }

    public static void Unregister(object target, string name, Action callback)
    {
        vp_TargetEventTable<Action>.Unregister(target, name, callback);
    }

    public static void Send(object target, string name, vp_TargetEventOptions options = vp_TargetEventOptions.DontRequireReceiver)
    {
        foreach (Action callback in vp_TargetEventTable<Action>.Receivers(target, name))
        {
            callback();
        }
    }
}

public static class vp_TargetEvent<T>
{
    public static void Register(object target, string name, Action<T> callback)
    {
        vp_TargetEventTable<Action<T>>.Register(target, name, callback);
    }

    public static void Unregister(object target, string name, Action<T> callback)
    {
        vp_TargetEventTable<Action<T>>.Unregister(target, name, callback);
    }

    public static void Send(object target, string name, T arg, vp_TargetEventOptions options = vp_TargetEventOptions.DontRequireReceiver)
    {
        foreach (Action<T> callback in vp_TargetEventTable<Action<T>>.Receivers(target, name))
        {
            callback(arg);
        }
    }
}
