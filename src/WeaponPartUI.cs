using UnityEngine;

/// <summary>
/// Weapon part upgrade panel of the weapon screen.
/// </summary>
public class WeaponPartUI : MonoBehaviour
{
    public int m_selectPart = 1;

    void OnEnable()
    {
        vp_TargetEvent.Register(transform.parent, EventName.MAINMENUBACK, MainFunc.back);
    }

    void OnDisable()
    {
        vp_TargetEvent.Unregister(transform.parent, EventName.MAINMENUBACK, MainFunc.back);
    }

    /// <summary>The reward video's part upgrade for the weapon on show.</summary>
    public void viewUpgrafesuccess()
    {
        WeaponDataManager.instance.UpgradePart(1101 + WeaponDataManager.instance.m_currentDataIndex, m_selectPart);
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
    }
}
