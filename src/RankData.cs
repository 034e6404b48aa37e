/*
 * Holds one player's rank entry and turns it into a comma-separated line and back: nickname, week
 * score, record score and rank, with the nickname URL-escaped and the ID not included.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class RankData
{
    public ObscuredInt m_id;                        //玩家ID
    public string m_nikeName;                       //玩家昵称
    public ObscuredInt m_weekScore;                 //本周得分
    public ObscuredInt m_recodeScore;               //历史得分
    public ObscuredInt m_rank;                      //当前排名

    /// <summary>
    /// 数据转换为字符串
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // Escaping the nickname turns any comma in it into %2C, so splitting the line on commas
        // still yields exactly four fields, for example "Tom,120,300,5".
        return string.Format("{0},{1},{2},{3}", WWW.EscapeURL(m_nikeName), m_weekScore, m_recodeScore, m_rank);
    }

    /// <summary>
    /// 字符串转化为RankData
    /// </summary>
    /// <param name="file"></param>
    public void StringToData(string[] file)
    {
        // Expects the four fields in ToString's order; int.Parse throws a FormatException on a
        // non-numeric field, and fewer than four fields throws IndexOutOfRangeException.
        m_nikeName = WWW.UnEscapeURL(file[0]);
        m_weekScore = int.Parse(file[1]);
        m_recodeScore = int.Parse(file[2]);
        m_rank = int.Parse(file[3]);
    }
}
