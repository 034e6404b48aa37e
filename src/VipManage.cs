/*
 * Lazy singleton holding whether VIP is bought and the VIP bonus rates. Each getter returns its
 * rate only when VIP is set and a neutral value otherwise. The flag starts false and changes only
 * through SetIsBuyVip.
 */
using UnityEngine;

public class VipManage
{
    private bool m_isBuyVip;
    private static VipManage m_vipManager = null;

    private float m_diamondDiscount = 0.8f;
    private float m_expAdd = 0.5f;
    private float m_goldAdd = 0.2f;
    private float m_diamondAdd = 1.0f;
    private float m_scoreAdd = 0.1f;

    public static VipManage GetInstance()
    {
        if (m_vipManager == null)
        {
            m_vipManager = new VipManage();
        }

        return m_vipManager;
    }

    public void SetIsBuyVip(bool isBuy)
    {
        m_isBuyVip = isBuy;
    }
    
    public bool GetIsBuyVip()
    {
        return m_isBuyVip;
    }

    /// <summary>
    /// A factor of 0.8 with VIP and 1.0 without, so a price of 100 multiplied by it becomes 80 only
    /// for VIP.
    /// </summary>
    public float GetDiamondDiscount()
    {
        if (GetIsBuyVip())
        {
            return m_diamondDiscount;
        }
        else
        {
            return 1.0f;
        }
    }

    /// <summary>
    /// The bonus fractions are 0 without VIP, so adding them has no effect.
    /// </summary>
    public float GetExpAdd()
    {
        if (GetIsBuyVip())
        {
            return m_expAdd;
        }
        else
        {
            return 0;
        }
    }

    public float GetGoldAdd()
    {
        if (GetIsBuyVip())
        {
            return m_goldAdd;
        }
        else
        {
            return 0;
        }
    }

    public float GetDiamondAdd()
    {
        if (GetIsBuyVip())
        {
            return m_diamondAdd;
        }
        else
        {
            return 0;
        }
    }

    public float GetScoreAdd()
    {
        if (GetIsBuyVip())
        {
            return m_scoreAdd;
        }
        else
        {
            return 0; 
        }
    }
}
