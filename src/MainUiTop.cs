/*
 * Drives the main menu's top bar: energy, gold, diamonds, player level and experience bar, plus a
 * countdown to the next energy recovery. Start caches the widgets, fills them once and refills
 * them on each PLAYERDATACHANGE event until the object is destroyed. Update only refreshes the
 * countdown, and BuyBut opens the purchase popup for the tapped currency.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MainUiTop : MonoBehaviour
{
    void Start()
    {
        m_textVit = transform.Find("PanelTop/Energy/TextVit").GetComponent<Text>();
        m_textGold = GameObject.Find("TextGold").GetComponent<Text>();
        m_textDiamond = GameObject.Find("TextDiamond").GetComponent<Text>();
        m_textLvl = GameObject.Find("TextLvl").GetComponent<Text>();
        m_barExp = GameObject.Find("ImagePlayerExp").GetComponent<Image>();
        m_energyTimeText = transform.Find("PanelTop/Energy/timeText").GetComponent<Text>();
        m_energyTimeSlider = transform.Find("PanelTop/Energy/timeSlider/Foreground").GetComponent<Image>();
        m_Audio = gameObject.GetComponent<AudioSource>();
        UpdateUi();
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, UpdateUi);
    }

    void UpdateUi()
    {
        // The countdown text is shown or hidden only here, so Update keeps ticking it until the
        // next data change finds recovery finished.
        m_energyTimeText.gameObject.SetActive(!EnergyMgr.Instance.IsRecoverOver());

        if (EnergyMgr.Instance.IsRecoverOver())
        {
            m_energyTimeSlider.fillAmount = 1;
        }
        m_textVit.text = string.Format("{0} / {1}", EnergyMgr.Instance.m_myData.m_curEnergy, EnergyMgr.Instance.m_myData.m_recoverLimit);
        m_textGold.text = PlayerDataManager.GetInstance().GoldMoney.ToString();
        m_textDiamond.text = PlayerDataManager.GetInstance().Diamonds.ToString();
        m_textLvl.text = PlayerDataManager.GetInstance().GetPlayerLevel().ToString();
        // This is current over maximum experience; for example, 30 of 120 gives a fill of 0.25.
        m_barExp.fillAmount = (int)PlayerDataManager.GetInstance().m_playerData.hero_cur_EXP / (float)PlayerDataManager.GetInstance().m_playerData.hero_MaxEXP;
    }

    public void BuyBut(int buyId)
    {
        // An ad is shown on every tap unless the showads preference has been set to 1.
        if (PlayerPrefs.GetInt("showads", 0) != 1)
        {
            UIData._Instance.ShowAd();
        }

        AudioMusicManager.PlayEffectByID("UI_button", m_Audio);

        // 0 opens the diamond shop and stacks the first-purchase diamond offer on top when
        // CheckFirstBuyDiamond allows it, 1 opens the gold shop, and 2 opens the energy purchase
        // board; other ids only play the sound.
        switch (buyId)
        {
            case 0:
            #region 买钻石
            {
                {
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_ABigDiamond, true);
                    if (SaveManager.Instance.CheckFirstBuyDiamond())
                    {
                        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_FirstBuyDiamond, true);
                    }
                }
                break;
            }
            #endregion
            case 1:
                #region 买金币
                {
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_ABigGold, true);
                }
                #endregion
                break;
            case 2:
            #region 体力
            {
                EnergyMgr.Instance.ShowBuyBoard("体力");
            }
            #endregion
            break;
        }
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, UpdateUi);

    }
    void Update()
    {
        if (m_energyTimeText.gameObject.activeSelf)
        {
            // Minutes are shown unpadded and seconds padded to two digits, for example 4:07.
            m_energyTimeText.text = string.Format("{0}:{1}", EnergyMgr.Instance.GetMinute(), EnergyMgr.Instance.GetSecond().ToString("00"));
            m_energyTimeSlider.fillAmount = EnergyMgr.Instance.GetPercent();
        }
    }

    private Text m_textVit;
    private Text m_textGold;
    private Text m_textDiamond;
    private Text m_textLvl;
    private Image m_barExp;

    private Text m_energyTimeText;
    private Image m_energyTimeSlider;
    protected AudioSource m_Audio;
}
