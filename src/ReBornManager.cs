/*
 * Drives the revive prompt: it counts down from nine seconds, offers either a cheap first revive
 * or a normal paid one, and on timeout or cancel ends the battle and returns to the menu through
 * the loading scene. A purchase click sets m_isBuyIng, which pauses the countdown until the
 * BUYSTATE event calls SetBuyState. A successful revive is not passed in directly; Update polls
 * PopUiManager's m_isReborn flag, clears it, removes the panel and sends RESURGENCE.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReBornManager : MonoBehaviour
{
    /// <summary>
    /// Seconds left before the prompt closes itself, also shown in the label.
    /// </summary>
    int m_duringTime = 9;
    Text m_rebornTime;
    float m_exeTime;
    Button m_button;
    Button m_firstButton;
    Text m_desText;
    public bool m_isBuyIng = false;
    bool m_first;

    void Awake()
    {
        vp_GlobalEvent.Register(EventName.BUYSTATE, SetBuyState);
        m_rebornTime = transform.Find("PanelBg/ImageBg/rebornClock/clockTime").GetComponent<Text>();
        m_button = transform.Find("PanelBg/ImageBg/ButtonReborn").GetComponent<Button>();
        m_firstButton = transform.Find("PanelBg/ImageBg/ButtonFirstReborn").GetComponent<Button>();
        // Read only here, so the value at Awake decides which button OnEnable shows; 0 or a
        // missing key means the first-revive offer.
        m_first = PlayerPrefs.GetInt("GameFirstReBorn", 0) == 0;
        m_desText = transform.Find("PanelBg/ImageBg/curebag/TextIntro").GetComponent<Text>();
    }

    void OnEnable()
    {
        m_button.gameObject.SetActive(false);
        m_firstButton.gameObject.SetActive(false);

        if (m_first)
        {
            m_desText.text = "$0.1 resurrection once, two additional medical kits will be given";
            m_firstButton.gameObject.SetActive(true);
        }
        else
        {
            m_desText.text = "$2 for one resurrection, two additional medical kits will be given";
            m_button.gameObject.SetActive(true);
        }
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.BUYSTATE, SetBuyState);
    }


    // Use this for initialization
    void Start()
    {
        // With 9 the label reads "0 0 : 0 9 Auto Off"; the padding is fixed text and only fits
        // single-digit counts.
        m_rebornTime.text = "0 0 : 0 " + m_duringTime + " Auto Off";

        // Real time rather than scaled time, so the countdown keeps running while the game is
        // paused with a zero time scale.
        m_exeTime = Time.realtimeSinceStartup;
        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
    }

    // Update is called once per frame
    void Update()
    {
        if (PopUiManager.GetInstance().m_isReborn)
        {
            RemoveSelf();
            PopUiManager.GetInstance().m_isReborn = false;
            vp_GlobalEvent.Send(EventName.RESURGENCE);
        }
        else
        {
            float curTime = Time.realtimeSinceStartup;
            // One tick per elapsed real second; for example, m_exeTime 100.0 and curTime 101.02
            // drop 9 to 8 and move m_exeTime to 101.02. m_exeTime is not advanced while buying, so
            // the first frame after SetBuyState ticks at once if over a second has passed.
            if (curTime - 1.0f >= m_exeTime && m_duringTime > 0 && !m_isBuyIng)
            {
                m_exeTime = curTime;
                m_duringTime--;
                m_rebornTime.text = "0 0 : 0 " + m_duringTime + " Auto Off";

                // Timeout runs the same steps as the cancel button, in a different order and
                // without setting m_IsGameOver.
                if (m_duringTime <= 0)
                {
                    RemoveSelf();
                    AfterReborn();
                    PlayerDataManager.GetInstance().BattleOver();
                    GameStatistics.ResetData();
                    GlobalData.m_nextScene = "MenuScene";
                    GlobalData.m_isExitFormBattle = true;
                    Application.LoadLevel("loading");
                    PauseGameManager.Instance().ResumeGame();
                    AudioMusicManager.ClearPool();
                }
            }
        }
    }

    public void AfterReborn()
    {
        if (GlobalData.CurModeType == EN_MODETYPE.E_Infinite)
        {
            vp_GlobalEvent.Send(EventName.ENDLESS_BOARD);
        }
        else
        {
            GlobalData.m_totalBattleFaile++;
            PushManager.Instance.PushPoint("failPush", ""+GlobalData.levelNum , true);//失败弹框推

            vp_GlobalEvent.Send(EventName.POPFAILBOARD);
        }
    }

    /// <summary>
    /// isBuy is matched against BuyManager.EN_KindType values cast to int; an unmatched value only
    /// plays the click sound.
    /// </summary>
    public void ClickButton(int isBuy)
    {
        switch (isBuy)
        {
            case (int)BuyManager.EN_KindType.e_NormalCancel:
                {
                    PlayerDataManager.GetInstance().BattleOver();
                    RemoveSelf();
                    AfterReborn();
                    PlayerDataManager.GetInstance().m_IsGameOver = true;
                    GameStatistics.ResetData();
                    GlobalData.m_nextScene = "MenuScene";
                    GlobalData.m_isExitFormBattle = true;
                    Application.LoadLevel("loading");
                    PauseGameManager.Instance().ResumeGame();
                    AudioMusicManager.ClearPool();
                }
                break;
            case (int)BuyManager.EN_KindType.e_ReBornPre:
                {
                    // The pause flag is set only when FunctionSwitch.SDK is nonzero; otherwise the
                    // countdown keeps running during the purchase.
                    if (FunctionSwitch.SDK != 0)
                    {
                        m_isBuyIng = true;
                    }

                    PlayerDataManager.GetInstance().m_IsGameOver = false;
                    BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_ReBornPre);

                    // Disabling the Button component stops repeat clicks until SetBuyState enables
                    // both buttons again.
                    m_button.enabled = false;
                    BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
                } break;
            case (int)BuyManager.EN_KindType.e_CheapReborn:
                {
                    if (FunctionSwitch.SDK != 0)
                    {
                        m_isBuyIng = true;
                    }

                    PlayerDataManager.GetInstance().m_IsGameOver = false;
                    BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_CheapReborn);
                    m_firstButton.enabled = false;

                    BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
                } break;
            default: break;
        }
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    public void RemoveSelf()
    {
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);        
    }

    public void SetBuyState()
    {
        m_isBuyIng = false;
        m_button.enabled = true;
        m_firstButton.enabled = true;
    }
}
