using System.Collections.Generic;

/// <summary>
/// Task types: the tabs, the row states (shown as State1..State3) and the conditions of a task.
/// </summary>
public class MissionDataManager
{
    public enum EN_MissionType
    {
        e_null = 0,
        e_daily = 1,
        e_mainLine = 2
    }

    public enum EN_missionState
    {
        e_unComplete = 1,
        e_complete,
        e_getAward
    }

    /// <summary> e_canAdd shows its progress as cur/max; e_once is done or not. </summary>
    public enum EN_conditionType
    {
        e_canAdd = 1,
        e_once
    }

    public enum EN_missionConditionId
    {
        e_buyVip = 1,
        e_dailyAddEnergy1,
        e_dailyAddEnergy2,
        e_dailyAddEnergy3,
        e_playerLevel,
        e_ownWeapons
    }

    public struct STR_MissionCondition
    {
        public EN_missionConditionId conditionId;
        public EN_conditionType conditionType;
        public int conditionCurrentNum;
        public int conditionMaxNum;
    }

    public struct STR_MissionContent
    {
        public int id;
        public string describe;
        public List<GameDefine.ObjectInfo> objList;
        public EN_missionState state;
        public STR_MissionCondition condition;
    }
}
