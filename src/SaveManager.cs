using System;
using UnityEngine;

/// <summary>
/// Save flags, the daily reset and the online-time rewards, kept in PlayerPrefs.
/// </summary>
public class SaveManager
{
    public enum EN_OnlineStateType { Ready, Waiting, Got }

    public static readonly SaveManager Instance = new SaveManager();

    /// <summary>
    /// Seconds played today that unlock each online reward.
    /// </summary>
    public float[] m_onlineCondition = { 300, 900, 1800 };
    private EN_OnlineStateType[] m_onlineStates = new EN_OnlineStateType[3];
    private float m_savedOnline;
    private float m_loadTime;

    SaveManager()
    {
        LoadOnlineData();
    }

    public int LoadFirstGame()
    {
        return PlayerPrefs.GetInt("firstGame", 0);
    }

    public void SaveFirstGame(int n)
    {
        PlayerPrefs.SetInt("firstGame", n);
    }

    /// <summary>
    /// On a new day resets online time and claims, the energy windows and the daily tasks.
    /// </summary>
    public void checkTodayDayOfYear()
    {
        int day = DateTime.Now.DayOfYear;
        if (PlayerPrefs.GetInt("dayOfYear", 0) == day)
        {
            return;
        }
        PlayerPrefs.SetInt("dayOfYear", day);
        PlayerPrefs.SetFloat("onlineTime", 0);
        PlayerPrefs.SetInt("onlineGot", 0);
        LoadOnlineData();
        for (int i = 0; i < EnergyMgr.Instance.m_timeOverArray.Length; i++)
        {
            EnergyMgr.Instance.m_timeOverArray[i] = 0;
        }
        EnergyMgr.Instance.Save();
        MissionManager.Instance.ResetDailyMissions();
    }

    public void ClearAllData()
    {
        PlayerPrefs.DeleteAll();
        LoadOnlineData();
        WeaponDataManager.instance.weaponDataInitLocal();
        ItemManager.instance.initItems();
        PlayerDataManager.GetInstance().initDefaultData();
        PlayerDataManager.GetInstance().Init();
        EnergyMgr.Instance.Init();
        RankManager.Instance.Init();
    }

    /// <summary>
    /// Whole seconds played today: the saved time plus the time played since LoadOnlineData.
    /// </summary>
    public float OnlineTime
    {
        get { return Mathf.FloorToInt(m_savedOnline + Time.realtimeSinceStartup - m_loadTime); }
    }

    /// <summary>
    /// Refreshes the unclaimed states from OnlineTime and saves the online data. A claimer sets an
    /// entry to Got.
    /// </summary>
    public EN_OnlineStateType[] OnlineStates
    {
        get
        {
            int got = 0;
            for (int i = 0; i < m_onlineStates.Length; i++)
            {
                if (m_onlineStates[i] == EN_OnlineStateType.Got)
                {
                    got |= 1 << i;
                }
                else
                {
                    m_onlineStates[i] = OnlineTime >= m_onlineCondition[i] ? EN_OnlineStateType.Waiting : EN_OnlineStateType.Ready;
                }
            }
            PlayerPrefs.SetFloat("onlineTime", OnlineTime);
            PlayerPrefs.SetInt("onlineGot", got);
            return m_onlineStates;
        }
    }

    public void LoadOnlineData()
    {
        m_savedOnline = PlayerPrefs.GetFloat("onlineTime", 0);
        m_loadTime = Time.realtimeSinceStartup;
        int got = PlayerPrefs.GetInt("onlineGot", 0);
        for (int i = 0; i < m_onlineStates.Length; i++)
        {
            m_onlineStates[i] = (got & (1 << i)) != 0 ? EN_OnlineStateType.Got : EN_OnlineStateType.Ready;
        }
    }

    public bool CheckFirstBuyDiamond()
    {
        return PlayerPrefs.GetInt("firstBuyDiamond", 0) == 0;
    }

    public void SaveFirstBuyDiamond()
    {
        PlayerPrefs.SetInt("firstBuyDiamond", 1);
    }

    public DateTime getLastGetVipAwardDate()
    {
        return PlayerPrefs.HasKey("vipAwardDate") ? new DateTime(long.Parse(PlayerPrefs.GetString("vipAwardDate"))) : DateTime.MinValue;
    }

    public void saveLastGetVipAwardDate(DateTime date)
    {
        PlayerPrefs.SetString("vipAwardDate", date.Ticks.ToString());
    }
}
