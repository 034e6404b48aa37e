using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owned weapons with their level and fitted part levels, saved per weapon as "wpn_&lt;id&gt;" =
/// "level,part1,part2,part3,part4" (part level 0 = none fitted).
/// </summary>
public class WeaponDataManager
{
    public enum EN_WpType { E_Magnun, E_Filger1, E_980, E_M4A1, E_MP5, E_RPG7, E_AM50, E_AR15, E_SR25, E_Sniper }

    public const int WEAPON_TYPE_NUM = 10;
    public const int WEAPONPARTALLNUM = 4;
    public const int FIRST_WEAPON_ID = 1101;

    public static readonly WeaponDataManager instance = new WeaponDataManager();

    /// <summary>
    /// The weapon type shown on the weapon screen.
    /// </summary>
    public int m_currentDataIndex;
    private Dictionary<int, int[]> m_weapons = new Dictionary<int, int[]>();

    WeaponDataManager()
    {
        weaponDataInitLocal();
    }

    public void weaponDataInitLocal()
    {
        m_weapons.Clear();
        for (int id = FIRST_WEAPON_ID; id < FIRST_WEAPON_ID + WEAPON_TYPE_NUM; id++)
        {
            if (PlayerPrefs.HasKey("wpn_" + id))
            {
                m_weapons[id] = System.Array.ConvertAll(PlayerPrefs.GetString("wpn_" + id).Split(','), int.Parse);
            }
        }
        if (m_weapons.Count == 0)
        {
            weaponUnLock(FIRST_WEAPON_ID);
        }
    }

    public bool IsNoHaveGunById(int id)
    {
        return !m_weapons.ContainsKey(id);
    }

    public void weaponUnLock(int id)
    {
        m_weapons[id] = new int[1 + WEAPONPARTALLNUM];
        m_weapons[id][0] = 1;
        Save(id);
    }

    /// <summary>
    /// True when the weapon of that type is owned, below its max level and its upgrade is affordable.
    /// </summary>
    public bool IsWeaponTypeUp(int type)
    {
        int id = FIRST_WEAPON_ID + type;
        return !IsNoHaveGunById(id)
            && m_weapons[id][0] < wpnConfig.Instance().getIntById(id + "", "max_level")
            && PlayerDataManager.GetInstance().GoldMoney >= wpnConfig.Instance().getIntById(id + "", "upgrade_gold");
    }

    /// <summary>
    /// The wpn_parts row fitted at partNo (from 1): weaponId*100 + partNo*10 + level, or 0.
    /// </summary>
    public int GetPartConfigID(int weaponId, int partNo)
    {
        int[] data;
        if (!m_weapons.TryGetValue(weaponId, out data) || data[partNo] == 0)
        {
            return 0;
        }
        return weaponId * 100 + partNo * 10 + data[partNo];
    }

    /// <summary>
    /// Fits the next level of the part when wpn_parts has it; returns the fitted row id.
    /// </summary>
    public int UpgradePart(int weaponId, int partNo)
    {
        int[] data;
        if (m_weapons.TryGetValue(weaponId, out data)
            && wpn_parts.Instance().Ids.Contains((weaponId * 100 + partNo * 10 + data[partNo] + 1) + ""))
        {
            data[partNo]++;
            Save(weaponId);
        }
        return GetPartConfigID(weaponId, partNo);
    }

    private void Save(int id)
    {
        PlayerPrefs.SetString("wpn_" + id, string.Join(",", m_weapons[id]));
    }
}
