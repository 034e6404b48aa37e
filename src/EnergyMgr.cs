using System;
using UnityEngine;

public class EnergyData
{
    public int m_curEnergy;
    public int m_recoverLimit = 30;
}

/// <summary>
/// Energy: one point back every RECOVER_TIME seconds up to the limit, time away included. Saved as
/// "energy" = "cur,window1,window2,window3,ticks when the current wait began".
/// </summary>
public class EnergyMgr
{
    private const float RECOVER_TIME = 300f;

    public static readonly EnergyMgr Instance = new EnergyMgr();

    public EnergyData m_myData = new EnergyData();
    /// <summary>
    /// The three daily energy windows; 2 = taken today.
    /// </summary>
    public int[] m_timeOverArray = new int[3];
    private float m_waited;
    private float m_lastTick;

    EnergyMgr()
    {
        Init();
    }

    /// <summary>
    /// Loads the save and adds the points recovered while away.
    /// </summary>
    public void Init()
    {
        m_myData.m_curEnergy = m_myData.m_recoverLimit;
        Array.Clear(m_timeOverArray, 0, m_timeOverArray.Length);
        m_waited = 0;
        if (PlayerPrefs.HasKey("energy"))
        {
            string[] f = PlayerPrefs.GetString("energy").Split(',');
            m_myData.m_curEnergy = int.Parse(f[0]);
            for (int i = 0; i < m_timeOverArray.Length; i++)
            {
                m_timeOverArray[i] = int.Parse(f[1 + i]);
            }
            m_waited = Mathf.Max(0f, (float)(DateTime.Now - new DateTime(long.Parse(f[4]))).TotalSeconds);
        }
        m_lastTick = Time.realtimeSinceStartup;
        Settle();
        Save();
    }

    /// <summary>
    /// Turns the time waited into points.
    /// </summary>
    private void Settle()
    {
        m_waited += Mathf.Max(0f, Time.realtimeSinceStartup - m_lastTick);
        m_lastTick = Time.realtimeSinceStartup;
        if (m_myData.m_curEnergy >= m_myData.m_recoverLimit)
        {
            m_waited = 0;
            return;
        }
        int points = (int)(m_waited / RECOVER_TIME);
        if (points > 0)
        {
            m_myData.m_curEnergy = Mathf.Min(m_myData.m_curEnergy + points, m_myData.m_recoverLimit);
            m_waited -= points * RECOVER_TIME;
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        }
    }

    public bool IsRecoverOver()
    {
        Settle();
        return m_myData.m_curEnergy >= m_myData.m_recoverLimit;
    }

    public int GetMinute()
    {
        Settle();
        return (int)(RECOVER_TIME - m_waited) / 60;
    }

    public int GetSecond()
    {
        Settle();
        return (int)(RECOVER_TIME - m_waited) % 60;
    }

    /// <summary>
    /// Progress to the next point; 1 when full (no point to wait for).
    /// </summary>
    public float GetPercent()
    {
        Settle();
        return m_myData.m_curEnergy >= m_myData.m_recoverLimit ? 1f : m_waited / RECOVER_TIME;
    }

    public void ShowBuyBoard(string name)
    {
        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_BuyEnergy, name);
    }

    public void AddEnergy(int n)
    {
        Settle();
        m_myData.m_curEnergy += n;
        Save();
    }

    public void Save()
    {
        Settle();
        PlayerPrefs.SetString("energy", string.Join(",", m_myData.m_curEnergy, m_timeOverArray[0], m_timeOverArray[1],
            m_timeOverArray[2], (DateTime.Now - TimeSpan.FromSeconds(m_waited)).Ticks));
    }
}
