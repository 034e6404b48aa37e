/*
 * Keeps the endless-mode score for one match as a scene singleton. Awake resets the score and
 * subscribes to the enemy-death and set-score events. Each kill adds points through
 * EventEnemyDead, and SETSCORE can overwrite the total. OnDestroy unsubscribes, adds the VIP bonus
 * and submits the integer total to RankManager.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class EndlessCalculation : MonoBehaviour
{
    private static EndlessCalculation m_instance;
    private ObscuredFloat             m_totalScore;
    private ObscuredFloat             m_killScore;
    private ObscuredInt               m_headCount;
    private ObscuredInt               m_comboMax;

    public static EndlessCalculation Instance
    {
        get
        {
            return m_instance;
        }
    }

    public ObscuredFloat TotalScore
    {
        get { return m_totalScore; }
    }

    public ObscuredInt HeadCount
    {
        get
        {
            return m_headCount;
        }
    }

    public ObscuredInt ComboMax
    {
        get
        {
            return m_comboMax;
        }
    }


    private void Awake()
    {
        m_instance = this;
        m_totalScore = 0;
        m_killScore = 0;
        vp_GlobalEvent<EnemyModel, int, int>.Register(EventName.ENEMYDEAD_SHOW2, EventEnemyDead);
        vp_GlobalEvent<int>.Register(EventName.SETSCORE, SetScore);
    }

    private void OnDestroy()
    {
        vp_GlobalEvent<int>.Unregister(EventName.SETSCORE, SetScore);
        vp_GlobalEvent<EnemyModel, int, int>.Unregister(EventName.ENEMYDEAD_SHOW2, EventEnemyDead);
        if (VipManage.GetInstance().GetIsBuyVip())
        {
            // VIP players get a 10% bonus on the way out; for example 1000 becomes 1100, which is
            // then cast to int for the rank submission.
            m_totalScore += m_totalScore * 0.1f;
        }
        RankManager.Instance.SetPlayerScore((int)m_totalScore);
    }

    /// <summary>
    /// 设置对局得分
    /// </summary>
    /// <param name="score"></param>
    private void SetScore(int score)
    {
        m_totalScore = score;
    }

    /// <summary>
    /// 计算得分
    /// </summary>
    private void EventEnemyDead(EnemyModel model, int head, int count)
    {
        // The base points are looked up by the enemy's ID in the "enemy_points" column and replace
        // the previous kill's value.
        m_killScore = enemy.Instance().getIntById(model.enemy_ID, "enemy_points");
        ObscuredFloat factor = 1;
        if (head == 1)
        {
            m_headCount++;
            factor = 1.5f;
        }
        // Keeps the largest combo count seen in this match.
        m_comboMax = Mathf.Max(m_comboMax, count);

        // For example, a 100-point enemy killed with head == 1 at count 3 gives 100 * 1.5 + 20 * 3
        // = 210.
        ObscuredFloat killMoney = m_killScore * factor + 20f * count;
        vp_GlobalEvent<EnemyModel, int, float>.Send(EventName.SCORE_SHOW, model, head, killMoney);
        // The value sent for display keeps any fraction, but only its truncated integer part is
        // added to the total.
        m_totalScore += (int)killMoney;
    }
}
