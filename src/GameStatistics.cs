/// <summary> Gold and exp earned in the current battle, settled by PlayerDataManager.BattleOver. </summary>
public static class GameStatistics
{
    public static int m_gold;
    public static int m_exp;

    public static void ResetData()
    {
        m_gold = 0;
        m_exp = 0;
    }
}
