using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts on an empty scene and a fresh install, as the game does on first
/// launch, and plays the Unity player's part through the start's own scenes.
/// </summary>
public abstract class Play : IDisposable
{
    protected Play()
    {
        UnityPlayer.Reset();
        SaveManager.Instance.ClearAllData();
        TitleMain.m_isInit = true;
        GlobalData.m_firstLogin = true;
        GlobalData.m_exitToEquip = GlobalData.m_exitToWeapon = GlobalData.m_exitToShop = false;
        VipManage.GetInstance().SetIsBuyVip(false);
        PopUiManager.GetInstance().m_isReborn = false;
        NetTimeManager.Instance.m_netTime = default;
    }

    public void Dispose()
    {
        UnityPlayer.Reset();
    }

    /// <summary>
    /// The title scene started (the game data initialised), then, after what happens between, the
    /// menu scene shown.
    /// </summary>
    protected static Transform Menu(Action between = null)
    {
        TitleMain title = Scenes.BuildTitle();
        UnityPlayer.Frame();
        between?.Invoke();
        UnityEngine.Object.Destroy(title.gameObject);
        Transform menu = Scenes.BuildMenu();
        UnityPlayer.Frame();
        return menu;
    }

    /// <summary>True when a popup of that type is open.</summary>
    protected static bool Popped(PopUiManager.EN_PopType type)
    {
        return GameObject.Find(type.ToString()) != null;
    }
}
