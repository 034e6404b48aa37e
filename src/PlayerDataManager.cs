using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's record (level, experience, money, equipped weapons), saved as one PlayerPrefs string.
/// </summary>
public class PlayerDataManager
{
    public class PlayerData
    {
        public int level;
        public int hero_cur_EXP;
        public int hero_MaxEXP;
        public int gold;
        public int diamonds;
        /// <summary>
        /// Equipped slots as id*1000+level; 0 = empty slot.
        /// </summary>
        public int[] weapons = new int[3];
    }

    public class WeaponData
    {
        public int id;
        public int level;
        public string wpn_model;
    }

    private static PlayerDataManager m_instance;
    public PlayerData m_playerData;
    public List<WeaponData> m_weaponData = new List<WeaponData>();
    public bool m_IsGameOver;

    public static PlayerDataManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new PlayerDataManager();
            // LoadPlayerData must run before Init, because initPlayerData reads
            // m_playerData.weapons.
            m_instance.LoadPlayerData();
            m_instance.Init();
        }
        return m_instance;
    }

    public int GoldMoney
    {
        get { return m_playerData.gold; }
        // Every write is saved to PlayerPrefs at once.
        set { m_playerData.gold = value; SavePlayerData(); }
    }

    public int Diamonds
    {
        get { return m_playerData.diamonds; }
        set { m_playerData.diamonds = value; SavePlayerData(); }
    }

    public int GetPlayerLevel()
    {
        return m_playerData.level;
    }

    public int GetFirstWeaponIDs()
    {
        // Returns the packed id*1000+level value, not the bare weapon id.
        return m_playerData.weapons[0];
    }

    public int GetSecondWeaponIDs()
    {
        return m_playerData.weapons[1];
    }

    public int GetThirdWeaponIDs()
    {
        return m_playerData.weapons[2];
    }

    public void Init()
    {
        initPlayerData();
    }

    /// <summary>
    /// Rebuilds m_weaponData from the filled slots, in slot order.
    /// </summary>
    public void initPlayerData()
    {
        m_weaponData.Clear();
        foreach (int w in m_playerData.weapons)
        {
            // Empty slots are skipped, so an index into m_weaponData may differ from the slot
            // index.
            if (w > 0)
            {
                WeaponData data = new WeaponData();
                // Example: 1101001 gives id 1101 and level 1. The level must stay below 1000 to
                // survive the split.
                data.id = w / 1000;
                data.level = w % 1000;
                data.wpn_model = wpnConfig.Instance().getById(data.id + "", "wpn_model");
                m_weaponData.Add(data);
            }
        }
    }

    public void initDefaultData()
    {
        m_playerData = new PlayerData();
        m_playerData.level = 1;
        // MaxExp(1) is 100.
        m_playerData.hero_MaxEXP = MaxExp(1);
        m_playerData.gold = 1000;
        m_playerData.diamonds = 50;
        // This is weapon 1101 at level 1. Slots 1 and 2 stay 0, which means empty.
        m_playerData.weapons[0] = 1101001;
    }

    /// <summary>
    /// Loads "level,exp,maxExp,gold,diamonds,w1,w2,w3"; no save gives the default player.
    /// </summary>
    public void LoadPlayerData()
    {
        if (!PlayerPrefs.HasKey("playerData"))
        {
            initDefaultData();
            return;
        }
        // The field order must match SavePlayerData. A string with fewer than eight fields, or a
        // non-numeric field, throws here.
        string[] f = PlayerPrefs.GetString("playerData").Split(',');
        m_playerData = new PlayerData();
        m_playerData.level = int.Parse(f[0]);
        m_playerData.hero_cur_EXP = int.Parse(f[1]);
        m_playerData.hero_MaxEXP = int.Parse(f[2]);
        m_playerData.gold = int.Parse(f[3]);
        m_playerData.diamonds = int.Parse(f[4]);
        for (int i = 0; i < 3; i++)
        {
            m_playerData.weapons[i] = int.Parse(f[5 + i]);
        }
    }

    public void SavePlayerData()
    {
        PlayerData d = m_playerData;
        // Keep this order in step with LoadPlayerData, which reads fields by position.
        PlayerPrefs.SetString("playerData", string.Join(",", d.level, d.hero_cur_EXP, d.hero_MaxEXP, d.gold, d.diamonds,
            d.weapons[0], d.weapons[1], d.weapons[2]));
    }

    /// <summary>
    /// Grants one reward; objectNum -1 marks an empty slot.
    /// </summary>
    public void GetAward(GameDefine.ObjectInfo info)
    {
        if (info.objectNum == -1)
        {
            return;
        }
        switch (info.objectType)
        {
            case GameDefine.EN_ObjectType.e_gold:
                m_playerData.gold += info.objectNum;
                break;
            case GameDefine.EN_ObjectType.e_diamond:
                m_playerData.diamonds += info.objectNum;
                break;
            case GameDefine.EN_ObjectType.e_energy:
                EnergyMgr.Instance.AddEnergy(info.objectNum);
                break;
            case GameDefine.EN_ObjectType.e_item:
                ItemManager.instance.AddItem(info.objectId, info.objectNum);
                break;
        }
        // Also runs for energy and item rewards, which are kept by other managers.
        SavePlayerData();
    }

    /// <summary>
    /// Adds the battle's gold and experience with the VIP bonus, levels up and saves.
    /// </summary>
    public void BattleOver()
    {
        // The cast truncates. Example: 200 gold with a 0.1 bonus gives 220.
        m_playerData.gold += (int)(GameStatistics.m_gold * (1 + VipManage.GetInstance().GetGoldAdd()));
        m_playerData.hero_cur_EXP += (int)(GameStatistics.m_exp * (1 + VipManage.GetInstance().GetExpAdd()));
        // Loops so one battle can give several level-ups. Example: level 1 (max 100) with 250 exp
        // becomes level 2 with 150 / 200.
        while (m_playerData.hero_cur_EXP >= m_playerData.hero_MaxEXP)
        {
            m_playerData.hero_cur_EXP -= m_playerData.hero_MaxEXP;
            m_playerData.level++;
            m_playerData.hero_MaxEXP = MaxExp(m_playerData.level);
        }
        SavePlayerData();
    }

    private static int MaxExp(int level)
    {
        // Level 1 needs 100 exp and level 5 needs 500.
        return level * 100;
    }
}
