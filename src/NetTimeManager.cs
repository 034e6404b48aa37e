using System;

/// <summary>
/// Holds the network time, set from outside when a time reply arrives.
/// </summary>
public class NetTimeManager
{
    public static readonly NetTimeManager Instance = new NetTimeManager();
    public DateTime m_netTime;
}
