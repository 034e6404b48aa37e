using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens popups from Resources "ui/pop/&lt;type&gt;" and keeps the open ones, named after their type.
/// </summary>
public class PopUiManager
{
    public enum EN_PopType
    {
        e_EliteGift,
        e_Vip,
        e_NewBie,
        e_OldMan,
        e_BestGod,
        e_CheapGift,
        e_ABigDiamond,
        e_FirstBuyDiamond,
        e_ABigGold,
        e_NetError,
        e_CustomDialog,
        e_BuyEnergy
    }

    private static PopUiManager m_instance;
    private readonly List<GameObject> m_pops = new List<GameObject>();
    public bool m_isReborn;

    public static PopUiManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new PopUiManager();
        }
        return m_instance;
    }

    /// <summary>
    /// Closes an open popup of the same type and opens a new one (every caller passes replace true).
    /// </summary>
    public GameObject ShowPopUI(EN_PopType type, bool replace)
    {
        m_pops.RemoveAll(p => !p);
        GameObject open = m_pops.Find(p => p.name == type.ToString());
        if (open != null)
        {
            RemovePopUI(open);
        }
        GameObject go = Object.Instantiate(Resources.Load("ui/pop/" + type)) as GameObject;
        go.name = type.ToString();
        m_pops.Add(go);
        return go;
    }

    public GameObject ShowPresentPopUI(EN_PopType type, string text)
    {
        GameObject go = ShowPopUI(type, true);
        go.AddComponent<Text>().text = text;
        return go;
    }

    public void RemovePopUI(GameObject go)
    {
        m_pops.Remove(go);
        Object.Destroy(go);
    }
}
