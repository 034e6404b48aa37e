using UnityEngine;

/// <summary>
/// The payment SDK's side in the game: its type, the more-games page and the payment callback.
/// </summary>
public class SdkManager
{
    public enum EN_SdkType
    {
        e_normal,
        e_egame
    }

    private static SdkManager m_instance;
    public EN_SdkType m_type = EN_SdkType.e_normal;

    public static SdkManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new SdkManager();
        }
        return m_instance;
    }

    public void MoreGame()
    {
        UIData.s_jo.CallStatic("moreGame");
    }

    /// <summary>
    /// Payment result for kind id; "1" means paid. Any other result only ends the purchase state.
    /// </summary>
    public void BuyCallBack(string id, string result, string orderId, string price, string extra)
    {
        if (result == "1")
        {
            BuyManager.GetInstance().BuySuccess((BuyManager.EN_KindType)int.Parse(id));
        }
        else
        {
            vp_GlobalEvent.Send(EventName.BUYSTATE);
        }
    }
}
