/*
 * Runs the title screen: it plays the intro movie, creates the persistent audio manager, loads or
 * creates the save data, parses the push configuration and blinks the start prompt. The static
 * flags m_isInit and m_isSdk keep their values across scene reloads, so returning to the title
 * repeats neither the data setup nor the Android activity lookup. StartGame moves to the menu
 * scene through the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;
using SimpleJSON;
using LogSystem;
using BestHTTP;


public class TitleMain : MonoBehaviour {

    /// <summary>
    /// Android activity handle, set only once on Android; GoHelp calls into it and does nothing
    /// elsewhere.
    /// </summary>
    public static AndroidJavaObject m_currentActivity;

    /// <summary>
    /// True until the first Start; because it is static, later loads of the title scene skip
    /// initGameData.
    /// </summary>
    public static bool m_isInit = true;
    public static bool m_isSdk = true;
    Image m_StartGameImg;

    bool m_isShow = false;

    float updateTime;
    GameObject m_titleEffect;
    Text m_gameVersion;
    [SerializeField]
    GameObject m_effect;
    /// <summary>
    /// On Android the title music plays only when BuyCallBackManager.isMusic is already true; when
    /// it is false the music is skipped and the flag set, so the next enable plays it.
    /// </summary>
    void OnEnable()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (BuyCallBackManager.isMusic == true)
            {
                AudioMusicManager.PlayEffectByID("BG_out_music");
            }
            else
            {
                BuyCallBackManager.isMusic = true;
            }
        }
        else
        {
            AudioMusicManager.PlayEffectByID("BG_out_music");
        }
    }

	// Use this for initialization  
    void Awake()
    {
        GlobalData.m_curScene = "TitleScene";
        Application.targetFrameRate = 60;
        LogSystem.Logger.EnableLog = Debug.isDebugBuild;
        m_StartGameImg = transform.Find("TitleCanvas/MainPanel/startGame").GetComponent<Image>();
        m_titleEffect = GameObject.Find("uief_zhujiemiantexiao");
        m_gameVersion = transform.Find("TitleCanvas/MainPanel/versionsText").GetComponent<Text>();
        if (SdkManager.GetInstance().m_type == SdkManager.EN_SdkType.e_egame)
        {
            m_titleEffect.SetActive(false);
        }
        else
        {
            m_titleEffect.SetActive(true);
        }


        // Named from FunctionSwitch.AUDIOMGR and kept across scene loads; a new one is created on
        // each Awake of this component.
        GameObject audioMgr = Instantiate(Resources.Load("actor/common/AudioMgr")) as GameObject;
        audioMgr.name = FunctionSwitch.AUDIOMGR;
        DontDestroyOnLoad(audioMgr);
    }

    // Use this for initialization
    void Start()
    {
        // The first launch records "seeCg" and plays the movie with controls hidden; later
        // launches let any input cancel it.
        if (PlayerPrefs.GetInt("seeCg") == 1)
        {
            Handheld.PlayFullScreenMovie("cg.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else
        {
            PlayerPrefs.SetInt("seeCg", 1);
            Handheld.PlayFullScreenMovie("cg.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        }

        if (m_isSdk)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                m_currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            m_isSdk = false;
        } 

        //egame SDK初始化
        if (SdkManager.GetInstance().m_type == SdkManager.EN_SdkType.e_egame)
        {
            TimerUtil.In(2f, this.GoTitle);
        }

        //初始化游戏其他数据
        if (m_isInit)
        {
            initGameData();
            m_isInit = false;
        }
        m_gameVersion.text = FunctionSwitch.GAME_CONFIG.get(0, "gameversion");
    }

    /// <summary>
    /// Weapon and item data load before player data. A first-game flag of 0 creates a default
    /// player and sets the flag to 1, while any other value loads the saved player; both paths then
    /// run Init and save.
    /// </summary>
    public void initGameData()
    {

        BugReportManager.instance.BuglyInit();

        WeaponDataManager.instance.weaponDataInitLocal();
        ItemManager.instance.initItems();
        if (SaveManager.Instance.LoadFirstGame() == 0)  //初始化新档用
        {
            //第一次打开游戏
            GlobalData.m_isNewPlayer = true;
            PlayerDataManager.GetInstance().initDefaultData();
            SaveManager.Instance.SaveFirstGame(1);
        }
        else  //初始化人物数据用
        {
            GlobalData.m_isNewPlayer = false;
            PlayerDataManager.GetInstance().LoadPlayerData();
        }
        PlayerDataManager.GetInstance().Init();
        PlayerDataManager.GetInstance().SavePlayerData();

        RankManager.Instance.Init();
        SaveManager.Instance.LoadOnlineData();
        EnergyMgr.Instance.Init();

        //读取config
        string str = Sample.Instance().get(0, "Sample");
        // Unwraps a quoted cell: "{""k"":1}" becomes "{"k":1}", loses its spaces, then becomes
        // {"k":1} once the outer characters are cut. Spaces inside values are removed too, and a
        // string under two characters makes Substring throw.
        str = str.Replace("\"\"", "\"");
        str = str.Replace(" ", string.Empty);
        str = str.Substring(1, str.Length - 2);
        JSONNode jnGameInit = JSON.Parse(str);

        PushManager.Instance.GetConfig(jnGameInit);

        // MUSIC and EFFECT are sent false when isMusic is true and true otherwise.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (BuyCallBackManager.isMusic == true)
            {
                vp_GlobalEvent<bool>.Send(EventName.MUSIC, false);
                vp_GlobalEvent<bool>.Send(EventName.EFFECT, false);
            }
            else
            {
                vp_GlobalEvent<bool>.Send(EventName.MUSIC, true);
                vp_GlobalEvent<bool>.Send(EventName.EFFECT, true);
            }
        }
    }

    #region button click
    public void StartGame()
    {
        print("点击开始");
        GlobalData.m_nextScene = "MenuScene";
        Application.LoadLevel("loading");
        SaveManager.Instance.checkTodayDayOfYear();
    }

    public void GoSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    public void BackTitle()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    public void BackSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    public void GoHelp()
    {
        if (m_currentActivity != null)
        {
            m_currentActivity.Call("EgameTest");
        }
    }
    #endregion

    /// <summary>
    /// Alpha fades from 1 to 0 over two seconds, then back up. Lerp clamps, so once updateTime
    /// reaches 2 the alpha is exactly 0 or 1, which the equality checks need in order to flip
    /// direction. In FixedUpdate, Time.deltaTime is the fixed step, so a 0.02 step takes 100 calls
    /// per fade.
    /// </summary>
    void FixedUpdate()
    {
        if (m_StartGameImg.color.a == 1.0f)
        {
            m_isShow = false;
            updateTime = 0;
        }
        else if (m_StartGameImg.color.a == 0.0f)
        {
            m_isShow = true;
            updateTime = 0;
        }

        if (!m_isShow)
        {
            updateTime += Time.deltaTime;
            m_StartGameImg.color = new Color(1, 1, 1, Mathf.Lerp(1.0f, 0.0f, updateTime / 2));
        }
        else
        {
            updateTime += Time.deltaTime;
            m_StartGameImg.color = new Color(1, 1, 1, Mathf.Lerp(0f, 1f, updateTime / 2));
        }
    }

    void GoTitle()
    {
    }
}
