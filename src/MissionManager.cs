/*
 * Loads every row of the mission table into a daily or a main-line list by its "type" column, then
 * refreshes both. A refresh recomputes each task's rewards, its progress capped at its max, and
 * its state from live data: the VIP purchase, the player level, the count of owned weapons, or
 * whether the clock is inside an energy window. A claim is marked in the claim store and written
 * back into the list. The lists hold structs, so every update copies an entry out, changes it and
 * stores it back. ReceiveAward trusts the last refresh, so a task finished since then needs a
 * refresh before it can be claimed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Daily and main-line tasks from config/mission.csv, their progress from the game data and their
/// claims. Energy tasks are claimed through EnergyMgr.m_timeOverArray (2 = taken today), the others
/// through the PlayerPrefs key "MissionGot_" + id.
/// </summary>
public class MissionManager
{
    /// <summary>
    /// Claim flag of a non-energy task; for example, task 7 claimed sets "MissionGot_7" to 1.
    /// </summary>
    private const string KEY = "MissionGot_";
    // The energy windows open at these hours of the device clock and close two hours later (inclusive).
    private static readonly int[] m_windowStart = { 12, 18, 21 };

    private static MissionManager m_instance;
    /// <summary>
    /// Made on first access; the constructor reads the table and refreshes at once, so that first
    /// access also reads the VIP, player, weapon and energy data.
    /// </summary>
    public static MissionManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MissionManager();
            }
            return m_instance;
        }
    }

    public List<MissionDataManager.STR_MissionContent> m_dailyMissionList = new List<MissionDataManager.STR_MissionContent>();
    public List<MissionDataManager.STR_MissionContent> m_mainMissionList = new List<MissionDataManager.STR_MissionContent>();

    private MissionManager()
    {
        mission table = mission.Instance();
        foreach (string id in table.Ids)
        {
            MissionDataManager.STR_MissionContent content = new MissionDataManager.STR_MissionContent();
            content.id = int.Parse(id);
            content.describe = table.getById(id, "describe");
            // Enum.Parse accepts the condition's name or its number; any other text throws.
            content.condition.conditionId = (MissionDataManager.EN_missionConditionId)Enum.Parse(typeof(MissionDataManager.EN_missionConditionId), table.getById(id, "condition"));
            // The enum order matters here: e_playerLevel and e_ownWeapons count up to a max, while
            // the VIP and the three energy conditions are once-only.
            content.condition.conditionType = content.condition.conditionId >= MissionDataManager.EN_missionConditionId.e_playerLevel
                ? MissionDataManager.EN_conditionType.e_canAdd : MissionDataManager.EN_conditionType.e_once;
            // A missing max reads as 0, so such a task shows as complete on the first refresh
            // unless it is already claimed.
            content.condition.conditionMaxNum = table.getIntById(id, "max");
            // Type 1 is daily; any other value, including a missing one, goes to the main line.
            if (table.getIntById(id, "type") == (int)MissionDataManager.EN_MissionType.e_daily)
            {
                m_dailyMissionList.Add(content);
            }
            else
            {
                m_mainMissionList.Add(content);
            }
        }
        RefreshCurrentMission(MissionDataManager.EN_MissionType.e_null);
    }

    /// <summary>
    /// Recomputes progress and state; the rewards are read again from the table.
    /// </summary>
    public void RefreshCurrentMission(MissionDataManager.EN_MissionType type)
    {
        // e_null passes both tests, so it refreshes both lists.
        if (type != MissionDataManager.EN_MissionType.e_mainLine)
        {
            Refresh(m_dailyMissionList);
        }
        if (type != MissionDataManager.EN_MissionType.e_daily)
        {
            Refresh(m_mainMissionList);
        }
    }

    public bool IsAnyMissionCompleteNotGetByType(MissionDataManager.EN_MissionType type)
    {
        RefreshCurrentMission(type);
        // Only e_complete counts; claimed tasks (e_getAward) are ignored.
        bool daily = type != MissionDataManager.EN_MissionType.e_mainLine && m_dailyMissionList.Exists(IsComplete);
        bool main = type != MissionDataManager.EN_MissionType.e_daily && m_mainMissionList.Exists(IsComplete);
        return daily || main;
    }

    /// <summary>
    /// Grants the rewards of content (as passed, so doubled amounts are granted doubled) when its
    /// stored task is done and not claimed, then marks it claimed.
    /// </summary>
    public void ReceiveAward(MissionDataManager.STR_MissionContent content)
    {
        // An id not in the daily list is looked up in the main list; when it is in neither, index
        // is -1 and nothing is granted.
        List<MissionDataManager.STR_MissionContent> list = m_dailyMissionList.Exists(m => m.id == content.id) ? m_dailyMissionList : m_mainMissionList;
        int index = list.FindIndex(m => m.id == content.id);
        // The stored state decides, not the state of the passed copy, so a second claim from a
        // stale copy is refused once the stored entry reads e_getAward.
        if (index < 0 || !IsComplete(list[index]))
        {
            return;
        }
        foreach (GameDefine.ObjectInfo info in content.objList)
        {
            PlayerDataManager.GetInstance().GetAward(info);
        }
        MissionDataManager.STR_MissionContent stored = list[index];
        // The energy tasks use window indexes 0 to 2 in EnergyMgr, which SaveManager clears; the
        // other tasks use PlayerPrefs.
        int window = EnergyWindow(stored.condition.conditionId);
        if (window >= 0)
        {
            EnergyMgr.Instance.m_timeOverArray[window] = 2;
            EnergyMgr.Instance.Save();
        }
        else
        {
            PlayerPrefs.SetInt(KEY + stored.id, 1);
            PlayerPrefs.Save();
        }
        stored.state = MissionDataManager.EN_missionState.e_getAward;
        // The struct is written back, or the list would keep the old state.
        list[index] = stored;
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    /// <summary> A new day: the daily claims kept here are cleared (SaveManager clears the energy windows). </summary>
    public void ResetDailyMissions()
    {
        foreach (MissionDataManager.STR_MissionContent content in m_dailyMissionList)
        {
            // Only the daily tasks' PlayerPrefs flags are removed; the energy windows live in
            // EnergyMgr.
            PlayerPrefs.DeleteKey(KEY + content.id);
        }
        PlayerPrefs.Save();
        RefreshCurrentMission(MissionDataManager.EN_MissionType.e_daily);
    }

    private void Refresh(List<MissionDataManager.STR_MissionContent> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            MissionDataManager.STR_MissionContent content = list[i];
            content.objList = Awards(content.id.ToString());
            // Progress is capped at max: a level-15 player on a level-10 task shows 10.
            content.condition.conditionCurrentNum = Mathf.Min(Progress(content.condition.conditionId), content.condition.conditionMaxNum);
            int window = EnergyWindow(content.condition.conditionId);
            // A claimed task stays e_getAward even if its progress later drops.
            bool claimed = window >= 0 ? EnergyMgr.Instance.m_timeOverArray[window] == 2 : PlayerPrefs.GetInt(KEY + content.id, 0) == 1;
            if (claimed)
            {
                content.state = MissionDataManager.EN_missionState.e_getAward;
            }
            else if (content.condition.conditionCurrentNum >= content.condition.conditionMaxNum)
            {
                content.state = MissionDataManager.EN_missionState.e_complete;
            }
            else
            {
                content.state = MissionDataManager.EN_missionState.e_unComplete;
            }
            list[i] = content;
        }
    }

    private int Progress(MissionDataManager.EN_missionConditionId id)
    {
        switch (id)
        {
            case MissionDataManager.EN_missionConditionId.e_buyVip:
                return VipManage.GetInstance().GetIsBuyVip() ? 1 : 0;
            case MissionDataManager.EN_missionConditionId.e_playerLevel:
                return PlayerDataManager.GetInstance().GetPlayerLevel();
            case MissionDataManager.EN_missionConditionId.e_ownWeapons:
                int owned = 0;
                // Counts the owned guns among the WEAPON_TYPE_NUM ids that start at
                // FIRST_WEAPON_ID.
                for (int gun = WeaponDataManager.FIRST_WEAPON_ID; gun < WeaponDataManager.FIRST_WEAPON_ID + WeaponDataManager.WEAPON_TYPE_NUM; gun++)
                {
                    if (!WeaponDataManager.instance.IsNoHaveGunById(gun))
                    {
                        owned++;
                    }
                }
                return owned;
            default:
                DateTime now = DateTime.Now;
                // Window 1 opens at 18:00 and counts as 1 through 20:00:00 exactly; from 20:00:01
                // it is 0.
                DateTime open = now.Date.AddHours(m_windowStart[EnergyWindow(id)]);
                return now >= open && now <= open.AddHours(2) ? 1 : 0;
        }
    }

    /// <summary> 0..2 for the energy tasks, -1 for the others. </summary>
    private static int EnergyWindow(MissionDataManager.EN_missionConditionId id)
    {
        // Enum subtraction from e_dailyAddEnergy1 (2) gives 0 to 2 for the energy ids; e_buyVip
        // gives -1 and e_playerLevel gives 3, and both return -1.
        int window = id - MissionDataManager.EN_missionConditionId.e_dailyAddEnergy1;
        return window >= 0 && window < 3 ? window : -1;
    }

    private static bool IsComplete(MissionDataManager.STR_MissionContent content)
    {
        return content.state == MissionDataManager.EN_missionState.e_complete;
    }

    private static List<GameDefine.ObjectInfo> Awards(string id)
    {
        List<GameDefine.ObjectInfo> list = new List<GameDefine.ObjectInfo>();
        for (int i = 1; i <= 3; i++)
        {
            // A cell reads "type:id:num", so "1:0:100" is 100 gold; an empty cell splits into one
            // part and leaves the slot empty.
            string[] parts = mission.Instance().getById(id, "award" + i).Split(':');
            GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
            // Every task gets exactly three slots, with -1 marking the empty ones.
            info.objectNum = -1;
            if (parts.Length == 3)
            {
                info.objectType = (GameDefine.EN_ObjectType)int.Parse(parts[0]);
                info.objectId = int.Parse(parts[1]);
                info.objectNum = int.Parse(parts[2]);
            }
            list.Add(info);
        }
        return list;
    }
}
