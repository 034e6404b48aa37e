using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player detail panel's texts.
/// </summary>
public class PlayerDetail : MonoBehaviour
{
    public void UpdateUI()
    {
        PlayerDataManager data = PlayerDataManager.GetInstance();
        SetText("LevelText", data.GetPlayerLevel().ToString());
        SetText("GoldText", data.GoldMoney.ToString());
        SetText("DiamondText", data.Diamonds.ToString());
        // Shows current over max, e.g. "150 / 200".
        SetText("ExpText", (int)data.m_playerData.hero_cur_EXP + " / " + (int)data.m_playerData.hero_MaxEXP);
    }

    void SetText(string child, string text)
    {
        // Transform.Find returns null for a missing child, so every named text child must exist
        // under this panel.
        transform.Find(child).GetComponent<Text>().text = text;
    }
}
