/*
 * Controls the main menu screen: the back button, the settings, help and about panels, the player
 * detail panel, gift and VIP buttons, the online-time reward button and the red dots that flag
 * upgrades and finished missions. Awake caches the widgets by name or path and hides the side
 * panels. OnEnable, which Unity runs before Start, registers events and button listeners and fills
 * haveArr, so Start can then send the player to the equip, weapon or shop screens that GlobalData
 * flags request. The back button reaches control through the MAINMENUBACKFROMMAIN target event,
 * and Update ticks the online countdown.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainUiControl : MonoBehaviour
{
    private GameObject m_panelInfo;
    private GameObject m_PanelBtm;
    private AnimationPosition m_animPos;
    private GameObject DetailButtonObject;
    private Button m_UIPlayerButton;
    /// <summary>
    /// Records, per gift pack, whether it is owned; RefreshPresentButtons rebuilds it and
    /// ShowPresent reads it to skip owned packs.
    /// </summary>
    private bool[] haveArr;
    /// <summary>
    /// Sprite 3 is the bought-VIP image, 4 is the back button while the player detail is open, and
    /// 5 is its normal look.
    /// </summary>
    [SerializeField]
    private Sprite[] m_sprite;
    private GameObject m_settingObject;
    private GameObject m_helpObject;
    private GameObject m_aboutObject;
    private Text m_aboutText;
    private Text m_versionText;
    private GameObject m_vipObject;
    private GameObject m_vipEffect;
    private GameObject m_moreGameObject;
    private GameObject m_redPoint;
    private GameObject m_vipGoldEffect;
    private GameObject m_adsPanel;
    private GameObject m_adsBtn;
    private Button m_btnBack;
    private GameObject m_actTipGo;
    private Button m_CheapGiftButton;
    private GameObject m_onlineGo;
    private Button m_onlineButton;
    private GameObject m_onlineTipGo;
    private Text m_onlineTimeText;
    private GameObject m_timeGo;
    /// <summary>
    /// Seconds left until the next online reward slot, set by UpdateTime.
    /// </summary>
    private float m_timeValue;
    private GameObject m_equipRed;
    private GameObject m_weaponRed;
    /// <summary>
    /// Tick interval in seconds for UpdateTime's countdown refresh.
    /// </summary>
    private float m_intervalTime = 0.99f;

    void Awake()
    {
        GlobalData.m_curScene = "MenuScene";
        m_animPos = GetComponent<AnimationPosition>();
        // The back button starts with the normal sprite 5; ShowPlayerDetail and changeButtonBack
        // swap it.
        m_btnBack = GameObject.Find("BackBtn").GetComponent<Button>();
        m_btnBack.image.sprite = m_sprite[5];
        m_btnBack.image.SetNativeSize();
        m_moreGameObject = GameObject.Find("moreGame").gameObject;
        m_vipObject = GameObject.Find("PanelPresent/PresentVip").gameObject;
        m_vipEffect = GameObject.Find("PanelPresent/PresentVip/uief_libaotubiao-liuguang").gameObject;//VIP动画
        m_vipGoldEffect = GameObject.Find("PanelPresent/PresentVip/ef_vip_tex").gameObject;
        m_vipGoldEffect.SetActive(false);
        m_redPoint = GameObject.Find("missionNewMess").gameObject;
        m_CheapGiftButton = transform.Find("PanelPresent/CheapGift").GetComponent<Button>();
        m_actTipGo = transform.Find("PanelPresent/PresentCenter/TipImg").gameObject;
        m_actTipGo.SetActive(false);
        // The more-games entry is shown only for the e_egame SDK type.
        if (SdkManager.GetInstance().m_type == SdkManager.EN_SdkType.e_egame)
        {
            m_moreGameObject.SetActive(true);
        }
        else
        {
            m_moreGameObject.SetActive(false);
        }
        //aboutobject
        m_aboutObject = GameObject.Find("AboutPanel").gameObject;
        m_aboutText = GameObject.Find("aboutInfo").GetComponent<Text>();
        // Replaces the placeholder word gameversion in the about text with the build's version
        // string.
        m_aboutText.text = m_aboutText.text.Replace("gameversion", FunctionSwitch.VERSION);
        //settingobject  
        m_settingObject = GameObject.Find("SettingPanel").gameObject;
        m_helpObject = GameObject.Find("HelpPanel").gameObject;
        // GameObject.Find only returns active objects, so each panel has to be looked up before it
        // is deactivated; moving a SetActive(false) above its Find would make that Find return
        // null.
        m_helpObject.SetActive(false);
        m_settingObject.SetActive(false);
        m_aboutObject.SetActive(false);
        m_panelInfo = GameObject.Find("PanelInfo");
        m_PanelBtm = GameObject.Find("PanelBtm");
        m_panelInfo.SetActive(false);
        GameObject uiPlayerGameObject = gameObject.transform.Find("PanelInfo/UIPlayerController").gameObject;
        m_UIPlayerButton = uiPlayerGameObject.GetComponent<Button>();
        // The player button becomes clickable only while the detail panel is open.
        m_UIPlayerButton.interactable = false;
        DetailButtonObject = gameObject.transform.Find("PlayerDetailButton").gameObject;
        DetailButtonObject.SetActive(true);
        // This is registered in Awake and removed in OnDestroy, so back-button sprite changes
        // still arrive while the menu is disabled.
        vp_GlobalEvent<int>.Register(EventName.CHANGEBUTTONTOBACK, changeButtonBack);

        m_onlineButton = transform.Find("PanelPresent/OnlineTimeButton").GetComponent<Button>();
        m_onlineTipGo = transform.Find("PanelPresent/OnlineTimeButton/TipImg").gameObject;
        m_onlineGo = transform.Find("OnlineInfo").gameObject;
        m_onlineTimeText = transform.Find("PanelPresent/OnlineTimeButton/Time/Text").GetComponent<Text>();
        m_timeGo = transform.Find("PanelPresent/OnlineTimeButton/Time").gameObject;
        m_onlineGo.SetActive(false);

        m_equipRed = transform.Find("PanelBtm/Imagefuc2/equipRedState").gameObject;
        m_weaponRed = transform.Find("PanelBtm/Imagefuc1/weaponRedState").gameObject;

        m_adsPanel = GameObject.Find("adsPanel").gameObject;
        m_adsPanel.SetActive(false);

        m_adsBtn = GameObject.Find("PanelPresent/removeads").gameObject;

        // Once the showads preference is 1, the remove-ads button stays hidden.
        if (PlayerPrefs.GetInt("showads", 0) == 1)
        {
            m_adsBtn.SetActive(false);
        }
    }

    void showopopp()
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_EliteGift, true);
    }

    public void MoreGame()
    {
        SdkManager.GetInstance().MoreGame();

    }
    public void GoSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(true);
    }

    public void BackTitle()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
    }

    public void BackSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(true);
        m_helpObject.SetActive(false);
        m_aboutObject.SetActive(false);
    }
    public void GoHelp()
    {
        // In debug builds, opening help also wipes all saved data.
        if (FunctionSwitch.m_isDebug)
        {
            SaveManager.Instance.ClearAllData();
        }

        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
        m_helpObject.SetActive(true);
    }

    public void GoAbout()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
        m_aboutObject.SetActive(true);
    }

    public void GoCdKey()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
        Instantiate(Resources.Load("common/CdKeyBoard"));
    }



    void changeButtonBack(int state)
    {
        // State 0 switches to the detail-view back sprite; 1 restores the normal sprite and resets
        // the animations and panels; other values are ignored.
        switch (state)
        {
            case 0:
                {
                    m_btnBack.image.sprite = m_sprite[4];
                    break;
                }
            case 1:
                {
                    m_btnBack.image.sprite = m_sprite[5];
                    m_animPos.Reset();
                    UIReset();
                    break;
                }
        }
    }


    void Start()
    {
        // Owning the VIP pack unlocks weapon 1102 if it is missing and marks VIP as bought, before
        // ChangeVipImage reads that flag.
        if (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_VIPPre))
        {
            if (WeaponDataManager.instance.IsNoHaveGunById(1102))
                WeaponDataManager.instance.weaponUnLock(1102);
            VipManage.GetInstance().SetIsBuyVip(true);
        }
        ChangeVipImage();
        // Each exit flag is consumed once, so the redirect happens only on the first Start after
        // the flag was set.
        if (GlobalData.m_exitToEquip)
        {
            MainFunc.gotoEquip();

            GlobalData.m_exitToEquip = false;
        }
        if (GlobalData.m_exitToWeapon)
        {
            int n_weaponID = 0;
            // Values above 9999 are stored as id * 1000 + level, so the level is dropped first;
            // the index passed on is the id's offset from FIRST_WEAPON_ID.
            if (PlayerDataManager.GetInstance().GetFirstWeaponIDs() > 9999)
            {
                n_weaponID = PlayerDataManager.GetInstance().GetFirstWeaponIDs() / 1000 - WeaponDataManager.FIRST_WEAPON_ID;
            }
            else
            {
                n_weaponID = PlayerDataManager.GetInstance().GetFirstWeaponIDs() - WeaponDataManager.FIRST_WEAPON_ID;
            }

            MainFunc.gotoWeapon(0, n_weaponID);

            GlobalData.m_exitToWeapon = false;
        }
        if (GlobalData.m_exitToShop)
        {
            MainFunc.gotoShop(GameDefine.EN_GoodType.GoodWeapen);
            // The pack popup is offered when either of the two yellow weapons is still unowned;
            // haveArr is already filled because OnEnable ran first.
            if (!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YellowAK46) || !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YellowM82A1))
            {
                ShowPresent(2);
            }
            GlobalData.m_exitToShop = false;
        }
        CheckEquip();

        if (GlobalData.m_firstLogin)
        {
            // This runs after OnEnable, so on first login it turns off the activity tip that
            // OnEnable may have just turned on.
            m_actTipGo.SetActive(false);
            if (!GlobalData.m_isNewPlayer)
            {
                PushManager.Instance.PushPoint("enterPush", "all");
            }
            ShowNotice();
        }
    }


    private void ShowNotice()
    {
        // When no activity should be shown, the first-login flag is cleared here; otherwise it is
        // left set while the activity menu opens.
        if (!GuideManager.Instance().isShowActivity())
        {
            GlobalData.m_firstLogin = false;
            return;
        }
        MainFunc.m_activityMenu.gameObject.SetActive(true);
        MainFunc.m_activityMenu.ShowNotice();
    }


    void control()
    {
        // Back presses are ignored unless the main menu is the current menu; with the detail panel
        // open they close it, and otherwise they open settings.
        if (MainFunc.m_currentMenu != MainFunc.m_mainMenu)
        {
            return;
        }
        if (m_panelInfo.activeSelf)
        {
            UIReset();
            m_animPos.ResetWeaponAnim();
            m_animPos.RestButtomAnim();
        }
        else
        {
            GoSetting();
        }
    }
    void UIReset()
    {
        // Undoes what ShowPlayerDetail and OnShowPlayerDetail changed: player state 0, panel
        // hidden, player button locked, detail button and bottom panel back, and the normal back
        // sprite.
        vp_GlobalEvent<int>.Send("ChangeUIPlayerStateByID", 0);
        m_panelInfo.SetActive(false);
        m_UIPlayerButton.interactable = false;
        DetailButtonObject.SetActive(true);
        m_PanelBtm.SetActive(true);
        m_btnBack.image.sprite = m_sprite[5];
        m_btnBack.image.SetNativeSize();
    }
    void OnEnable()
    {
        m_panelInfo.SetActive(false);
        vp_GlobalEvent<int>.Send("ChangeUIPlayerStateByID", 0);
        // These registrations are paired with OnDisable, and the AddListener calls below with
        // RemoveAllListeners there, so enabling the menu again does not stack handlers.
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACKFROMMAIN, control);
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, RefreshPresentButtons);
        if (MainFunc.m_effectMainButton)
        {
            MainFunc.m_effectMainButton.SetActive(false);
        }
        RefreshPresentButtons();
        m_CheapGiftButton.onClick.AddListener(ShowCheapGift);
        m_onlineButton.onClick.AddListener(GotoOnlineInfo);
        OnlineInit();
        CheckWeapon();

        // Any open activity whose task check passes lights the activity tip; with no open
        // activities, a first login lights it instead.
        if (UDActMgr.Instance.m_openActList != null && UDActMgr.Instance.m_openActList.Count > 0)
        {
            for (int i = 0; i < UDActMgr.Instance.m_openActList.Count; i++)
            {
                if (UDActMgr.CheckActTask(UDActMgr.Instance.m_openActList[i].m_mode, UDActMgr.Instance.m_openActList[i]))
                {
                    m_actTipGo.SetActive(true);
                }
            }
        }
        else if (GlobalData.m_firstLogin)
        {
            m_actTipGo.SetActive(true);
        }
    }
    void OnDisable()
    {
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACKFROMMAIN, control);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, RefreshPresentButtons);
        m_CheapGiftButton.onClick.RemoveAllListeners();
        m_onlineButton.onClick.RemoveAllListeners();
    }
    void OnDestroy()
    {
        vp_GlobalEvent<int>.Unregister(EventName.CHANGEBUTTONTOBACK, changeButtonBack);
    }

    void OnShowPlayerDetail()
    {
        m_panelInfo.SetActive(true);
        // The panel is first shifted right by its sizeDelta.x and then slides back to an anchored
        // position of zero over 0.33 seconds.
        RectTransform rectTransform = m_panelInfo.transform as RectTransform;
        rectTransform.anchoredPosition3D = new Vector3(rectTransform.sizeDelta.x, rectTransform.anchoredPosition3D.y, rectTransform.anchoredPosition3D.z);
        rectTransform.DOAnchorPos3D(Vector3.zero, 0.33f);
        PlayerDetail detail = m_panelInfo.GetComponent<PlayerDetail>();
        if (detail != null)
        {
            detail.UpdateUI();
        }
        m_PanelBtm.SetActive(false);
        m_UIPlayerButton.interactable = true;
    }

    public void ShowPlayerDetail()
    {
        vp_GlobalEvent.Send(EventName.WEAPONEQUIPCHANGE);
        vp_GlobalEvent.Send("ChangeUIPlayerState");
        PlayerDataManager.GetInstance().initPlayerData();
        DetailButtonObject.SetActive(false);
        m_animPos.PlayWeaponAnim();
        // The detail panel itself is opened by OnShowPlayerDetail, which is handed to
        // PlayButtomAnim as a callback.
        m_animPos.PlayButtomAnim(OnShowPlayerDetail);
        m_btnBack.image.sprite = m_sprite[4];
        m_btnBack.image.SetNativeSize();
    }

    public void ChangeVipImage()
    {
        // This only switches to the VIP look and nothing here switches back; the gold effect is
        // enabled if it is not already active.
        if (VipManage.GetInstance().GetIsBuyVip())
        {
            m_vipObject.GetComponent<Image>().sprite = m_sprite[3];
            m_vipObject.GetComponent<Image>().SetNativeSize();
            m_vipEffect.SetActive(false);
            if (m_vipGoldEffect.activeSelf == false)
            {
                m_vipGoldEffect.SetActive(true);
            }
        }
    }

    public void RefreshPresentButtons()
    {
        ChangeVipImage();
        RefreshRedPoint();
        // haveArr has four entries but only the first three are set, so entry 3 always reads as
        // not owned.
        haveArr = new bool[4];
        haveArr[0] = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_NewBiePre);//1-7,新手礼包
        haveArr[1] = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_TJPre) && BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_JJPre);//8-11-12，黄光加成礼包
        haveArr[2] = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_BestPre);//16,至尊大礼包
        bool isBuyedCheapGift = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_CheapGift);
        // The cheap gift button disappears once that gift is bought.
        m_CheapGiftButton.gameObject.SetActive(!isBuyedCheapGift);
        OnlineInit();
        CheckEquip();
        CheckWeapon();
    }
    private void RefreshRedPoint()
    {
        if (MissionManager.Instance.IsAnyMissionCompleteNotGetByType(MissionDataManager.EN_MissionType.e_null))
        {
            m_redPoint.SetActive(true);
        }
        else
        {
            m_redPoint.SetActive(false);
        }
    }


    #region NewCode
    public void BuyVip()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Vip, true);
    }

    public void OpenActCenter()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_actTipGo.SetActive(false);
        MainFunc.m_activityMenu.gameObject.SetActive(true);
    }

    public void ShowPresent(int preId)
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // n counts unowned packs, so preId picks the preId-th pack not yet owned. With only pack 0
        // owned, preId 0 opens e_OldMan (index 1), while preId 2 lands on index 3, which has no
        // popup, so nothing opens.
        int n = 0;
        for (int i = 0; i < 4; i++)
        {
            if (!haveArr[i])
            {
                if (n == preId)
                {
                    switch (i)
                    {
                        case 0:
                            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NewBie, true);
                            break;
                        case 1:
                            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_OldMan, true);
                            break;
                        case 2:
                            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BestGod, true);
                            break;
                    }
                    break;
                }
                n++;
            }
        }
    }

    public void ShowCheapGift()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CheapGift, true);
    }


    #region online
    public void OnlineInit()
    {
        // Hides the tip and restarts the countdown, then shows the claim label if any reward slot
        // is Waiting; when none is, the time display is left to UpdateTime.
        m_onlineTipGo.SetActive(false);
        m_timeValue = 0;

        for (int i = 0; i < SaveManager.Instance.OnlineStates.Length; i++)
        {
            if (SaveManager.Instance.OnlineStates[i] == SaveManager.EN_OnlineStateType.Waiting)
            {
                m_onlineTipGo.SetActive(true);
                m_timeGo.SetActive(true);
                m_onlineTimeText.text = "可领取";
                break;
            }
        }
    }

    public void GotoOnlineInfo()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_onlineGo.SetActive(true);
    }


    public void UpdateTime()
    {
        // m_beginTime is static, so all instances share one tick accumulator and it survives scene
        // loads.
        m_beginTime += Time.deltaTime;
        if (m_beginTime > m_intervalTime)
        {
            m_beginTime = 0;

            // While a reward is waiting and the tip is shown, the countdown is frozen.
            if (!m_onlineTipGo.activeSelf)
            {
                bool isTiming=false ;
                // Slots are scanned in order: the first Waiting slot switches to the claim
                // display, and the first Ready slot shows the time left until its condition.
                for (int i = 0; i < SaveManager.Instance.OnlineStates.Length; i++)
                {
                    if (SaveManager.Instance.OnlineStates[i] == SaveManager.EN_OnlineStateType.Waiting)
                    {
                        OnlineInit();
                        return;
                    }
                    else if (SaveManager.Instance.OnlineStates[i] == SaveManager.EN_OnlineStateType.Ready)
                    {
                        isTiming = true;
                        m_timeGo.SetActive(true);
                        m_timeValue = SaveManager.Instance.m_onlineCondition[i] - SaveManager.Instance.OnlineTime;
                        // For 125.4 seconds left, 125.4 / 60 truncates to 2 and 125.4 % 60 = 5.4
                        // rounds to 05, so the display shows 02:05.
                        m_onlineTimeText.text = string.Format("{0}:{1}", ((int)(m_timeValue / 60)).ToString("00"), (m_timeValue % 60).ToString("00"));
                        return;
                    }
                }

                // This is reached only when no slot is Waiting or Ready, so the time display is
                // hidden.
                if (!isTiming)
                {
                    m_timeGo.SetActive(false);
                }
            }
            else
            {
                return;
            }
        }
    }

    void Update()
    {
        UpdateTime();
    }
    #endregion

    public static float m_beginTime = 0;


    public void CheckEquip()
    {
        // Leaves the red dot unchanged when the equip manager does not exist yet.
        if (EquipManager.Instance == null)
        {
            return;
        }
        if (EquipManager.Instance.EquipCanUpgrade())
        {
            m_equipRed.SetActive(true);
        }
        else
        {
            m_equipRed.SetActive(false);
        }
    }

    public void CheckWeapon()
    {
        // The dot is cleared first, then lit if any weapon type can be upgraded.
        m_weaponRed.SetActive(false);
        for (int i = 0; i < WeaponDataManager.WEAPON_TYPE_NUM; i++)
        {
            if (WeaponDataManager.instance.IsWeaponTypeUp(i))
            {
                m_weaponRed.SetActive(true);
            }
        }
    }
    #endregion

}
