using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Purchases: starts payments and records the kinds the payment callback reports as paid.
/// </summary>
public class BuyManager
{
    /// <summary>Values are the ids UIData.buysuccess reports for each pid.</summary>
    public enum EN_KindType
    {
        e_NormalCancel = 0,
        e_NewBiePre = 12,
        e_VIPPre = 14,
        e_BestPre = 16,
        e_TJPre = 17,
        e_JJPre = 18,
        e_YellowAK46 = 19,
        e_YellowM82A1 = 20,
        e_CheapReborn = 30,
        e_CheapGift = 32,
        e_ReBornPre = 33
    }

    private static BuyManager m_instance;
    private readonly Dictionary<EN_KindType, string> m_pids = new Dictionary<EN_KindType, string>
    {
        { EN_KindType.e_CheapReborn, "qdj" }, { EN_KindType.e_ReBornPre, "fhb" }
    };

    public static BuyManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BuyManager();
        }
        return m_instance;
    }

    public bool IsHavedByKindId(EN_KindType kind)
    {
        return PlayerPrefs.GetInt("BuyKind" + (int)kind, 0) == 1;
    }

    /// <summary>Starts the payment; only the paid callback grants anything.</summary>
    public void ShopBuy(EN_KindType kind)
    {
        UIData._Instance.buyshow(m_pids[kind]);
    }

    /// <summary>The paid callback from SdkManager.BuyCallBack.</summary>
    public void BuySuccess(EN_KindType kind)
    {
        PlayerPrefs.SetInt("BuyKind" + (int)kind, 1);
        SaveManager.Instance.SaveFirstBuyDiamond();
        if (kind == EN_KindType.e_VIPPre)
        {
            VipManage.GetInstance().SetIsBuyVip(true);
        }
        if (kind == EN_KindType.e_ReBornPre || kind == EN_KindType.e_CheapReborn)
        {
            PopUiManager.GetInstance().m_isReborn = true;
        }
        if (kind == EN_KindType.e_CheapReborn)
        {
            PlayerPrefs.SetInt("GameFirstReBorn", 1);
        }
        PlayerPrefs.Save();
        vp_GlobalEvent.Send(EventName.BUYSTATE);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }
}
