/*
 * Holds the shop item data types and makes the shop answer the main-menu back event by calling
 * MainFunc.back, but only while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a sort key with a GoodInfor; since GoodInfor is a struct, data holds its own copy.
/// </summary>
public class UGoodData
{
    public int sortID;
    public ShopManager.GoodInfor data;
};

public class ShopManager : MonoBehaviour
{
    public struct GoodInfor
    {
        public int goodId;
        public GameDefine.EN_GoodType goodType;
        public string goodName;
        public string goodDescribe;
        public string goodIcon;
        public int goodDiscount;
        public bool goodHaveNum;
        public int goodLv;
        public int starLv;
        public BuyManager.EN_KindType kindsId;
        public string typeName;
    };

    GoodInfor m_goodInfo;

    void Awake()
    {
    }

    void Start()
    {

    }

    void OnEnable()
    {
        vp_TargetEvent.Register(this.transform, EventName.MAINMENUBACK, backFromShop);
    }

    void OnDisable()
    {
        vp_TargetEvent.Unregister(this.transform, EventName.MAINMENUBACK, backFromShop);
    }

    void backFromShop()
    {
        MainFunc.back();
    }

    void OnDestroy()
    {

    }
}
