using System;
using System.Collections.Generic;
using UnityEngine;

public class PowerStage
{
    public int m_point;
    public EN_AWARDSTATE m_state;
    public GameDefine.ObjectInfo[] m_awards;
}

/// <summary>
/// The player's ranking entry ("rankData") and the power stages from the powerstage table, with
/// their states saved as "powerStage" = "s1,s2,...".
/// </summary>
public class RankManager
{
    public static readonly RankManager Instance = new RankManager();

    public RankData m_playerRank;
    public List<PowerStage> PowerStages = new List<PowerStage>();

    RankManager()
    {
        // Loading happens in the constructor, so the powerstage table must be readable when
        // Instance is first touched.
        Init();
    }

    public void Init()
    {
        m_playerRank = new RankData();
        m_playerRank.m_nikeName = "Player";
        if (PlayerPrefs.HasKey("rankData"))
        {
            m_playerRank.StringToData(PlayerPrefs.GetString("rankData").Split(','));
        }
        // States are matched to stages by position in table order. With no save, Split gives one
        // empty entry and every stage starts UnComplete.
        string[] states = PlayerPrefs.GetString("powerStage", "").Split(',');
        PowerStages.Clear();
        foreach (string id in powerstage.Instance().Ids)
        {
            PowerStage stage = new PowerStage();
            stage.m_point = powerstage.Instance().getIntById(id, "point");
            // PowerStages.Count is this stage's index while it is being built.
            stage.m_state = PowerStages.Count < states.Length && states[PowerStages.Count] != ""
                ? (EN_AWARDSTATE)int.Parse(states[PowerStages.Count]) : EN_AWARDSTATE.e_UnComplete;
            // The awards cell is "type:id:num" entries joined by ';'. Each entry needs three
            // integer fields.
            string[] awards = powerstage.Instance().getById(id, "awards").Split(';');
            stage.m_awards = new GameDefine.ObjectInfo[awards.Length];
            for (int i = 0; i < awards.Length; i++)
            {
                string[] f = awards[i].Split(':');
                stage.m_awards[i].objectType = (GameDefine.EN_ObjectType)int.Parse(f[0]);
                stage.m_awards[i].objectId = int.Parse(f[1]);
                stage.m_awards[i].objectNum = int.Parse(f[2]);
            }
            PowerStages.Add(stage);
        }
    }

    /// <summary>
    /// Keeps the best week and record scores and completes every stage the score reaches.
    /// </summary>
    public void SetPlayerScore(int score)
    {
        // Keeps the maximum, so a lower score never lowers either record.
        m_playerRank.m_weekScore = Math.Max(m_playerRank.m_weekScore, score);
        m_playerRank.m_recodeScore = Math.Max(m_playerRank.m_recodeScore, score);
        foreach (PowerStage stage in PowerStages)
        {
            // Only UnComplete stages advance, so a taken stage is never reset. One score can
            // complete several stages.
            if (stage.m_state == EN_AWARDSTATE.e_UnComplete && score >= stage.m_point)
            {
                stage.m_state = EN_AWARDSTATE.e_Complete;
            }
        }
        Save();
    }

    /// <summary>
    /// Grants the awards of the completed stage at that point and marks it taken.
    /// </summary>
    public void GetPowerStage(int point)
    {
        foreach (PowerStage stage in PowerStages)
        {
            // Only Complete stages pay, so repeat calls after the award is taken grant nothing.
            // Every stage with this point pays.
            if (stage.m_point == point && stage.m_state == EN_AWARDSTATE.e_Complete)
            {
                foreach (GameDefine.ObjectInfo award in stage.m_awards)
                {
                    PlayerDataManager.GetInstance().GetAward(award);
                }
                stage.m_state = EN_AWARDSTATE.e_GetAward;
            }
        }
        Save();
    }

    private void Save()
    {
        PlayerPrefs.SetString("rankData", m_playerRank.ToString());
        // States are saved as ints in PowerStages order, which Init reads back by position.
        PlayerPrefs.SetString("powerStage", string.Join(",", PowerStages.ConvertAll(s => (int)s.m_state)));
    }
}
