using UnityEngine;

/// <summary>
/// Equipment screen: pieces with levels saved as "EquipLevel&lt;n&gt;"; the next level of a piece
/// costs 200 gold per level reached.
/// </summary>
public class EquipManager : MonoBehaviour
{
    public static EquipManager Instance;
    public const int PIECE_NUM = 4;
    public const int MAX_LEVEL = 10;
    public int m_selectIndex;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        vp_TargetEvent.Register(transform.parent, EventName.MAINMENUBACK, Back);
    }

    void OnDisable()
    {
        vp_TargetEvent.Unregister(transform.parent, EventName.MAINMENUBACK, Back);
    }

    /// <summary>Back to the main menu, and the character model back from its equip pose.</summary>
    void Back()
    {
        vp_GlobalEvent.Send(EventName.EXITEQUIPMODEL);
        MainFunc.back();
    }

    void OnDestroy()
    {
        Instance = null;
    }

    int GetLevel(int piece)
    {
        return PlayerPrefs.GetInt("EquipLevel" + piece, 0);
    }

    public bool EquipCanUpgrade()
    {
        for (int i = 0; i < PIECE_NUM; i++)
        {
            int level = GetLevel(i);
            if (level < MAX_LEVEL && 200 * (level + 1) <= PlayerDataManager.GetInstance().GoldMoney)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>The reward video's free upgrade of the selected piece.</summary>
    public void viewLevelUpsuccess()
    {
        PlayerPrefs.SetInt("EquipLevel" + m_selectIndex, Mathf.Min(GetLevel(m_selectIndex) + 1, MAX_LEVEL));
        PlayerPrefs.Save();
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }
}
