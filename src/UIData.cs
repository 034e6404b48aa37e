/*
 * Persistent singleton linking the game to the Android activity. It fetches the current
 * UnityPlayer activity once into s_jo and calls static Java methods on it by name for ads,
 * payment, start and quit. It also takes results through string-argument methods: purchase ids are
 * mapped to SdkManager.BuyCallBack, and ad-reward results are dispatched by viewstate to scene
 * components. Small helpers cover a 30-second ad cooldown, a once-per-day check stored in
 * PlayerPrefs and a percentage roll.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UIData : MonoBehaviour {
	public static UIData _Instance = null;
	public int  Switch;
	//注入
	public static AndroidJavaObject s_jo;
	public  int viewstate=0;//观看广告的状态1：奖励升级  2  武器碎片 3 成就领取
	public  GameObject singlenode;//成就的单个节点
	public bool canshowad = true;

	void Awake()
	{
		// The first instance survives scene loads and any later copy destroys its own GameObject,
		// so _Instance keeps pointing at the first.
		if (_Instance == null)
		{
            DontDestroyOnLoad(this.gameObject);
		    _Instance = this;
		}
		else if (_Instance != this)
		{
            Destroy(this.gameObject);
		}
        AndroidSingle();
		print("awake");   
    }

    /************************安卓注入***********************/

    public void AndroidSingle()
    {
        // s_jo is static, so the activity lookup runs only while it is still null, and every
        // instance shares the result.
        if (s_jo == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            s_jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (s_jo == null)
            {
                Debug.LogError("get static object fail***");
            }
            else
            {
                Debug.Log("jni init finish");
            }
        }
    }

    public void ShowAd()
    {
        Debug.Log("开始调用安卓");
		// The first call sends showAdInGame and clears canshowad; Invoke sets it back after 30
		// seconds, and calls in between only log. For example, a call at t=0 shows the ad, one at
		// t=10 does nothing, and one at t=31 shows it again.
		if(canshowad)
		{
			canshowad =false;
			s_jo.CallStatic("showAdInGame");//调用安卓提示框
			Invoke("canshow",30f);
		}
        Debug.Log("显示广告0");
    }


    void canshow()
    {
        canshowad =true;
    }

    public void ShowAdXX()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("showVideoInGame");//调用安卓插屏
        Debug.Log("显示广告1");
    }


    public void ShowAdZS()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("exitGame","2");//调用安卓广告
        Debug.Log("显示广告2");
    }


    public void ShowAdBN()
    {
        Debug.Log("开始调用安卓");
        // This method and hideAdBN skip the Java call when s_jo is null.
        if(s_jo!=null)
        {
            s_jo.CallStatic("showBannerInGame");//调用安卓广告
        }
        Debug.Log("显示广告3");
    }

    public void hideAdBN()
    {
        Debug.Log("开始调用安卓");
        if (s_jo != null)
        {
            s_jo.CallStatic("hideBannerInGame");//调用安卓广告
        }
        Debug.Log("显示广告4");
    }



	public void SwitchPay(string b)//调试状态
	{
		// int.Parse throws FormatException for non-numeric text, leaving Switch unchanged.
		Switch=int.Parse(b);
		Debug.Log("==========java调用Unity+++++++++==call set ad switchUnity"+b);
	}

	public void UnityStar()
	{	
		s_jo.CallStatic("JavaStar");//调用java语句
		Debug.Log("==========调用java+++++++++==JavaStar");
	}

    /******************支付****************/
    public void buyshow(string pid)
    {
        Debug.Log("调用支付=======" + pid);
        s_jo.CallStatic("startbuy", pid);
    }

    /*****************去广告*******************/

    public static bool isNewDay()//判断是否是新的一天
    {
        // AllDay collects '/'-separated long date strings in the current culture's format. The
        // first call on a date appends that date and returns true, and later calls that day find
        // it and return false. The stored string grows by one entry per day.
        if (!PlayerPrefs.GetString("AllDay").Contains(DateTime.Now.ToLongDateString()))
        { 
            string s = PlayerPrefs.GetString("AllDay");
            PlayerPrefs.SetString("AllDay", s + '/' + DateTime.Now.ToLongDateString());
            return true;
        }        
        else
        { 
            return false;	
	}
    }

    public void QuitGame()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("QuitGame");//退出游戏
        Debug.Log("退出游戏");
    }

    // Update is called once per frame
    void Update () {
	
	}

    public bool Probability(int id)
    {
        // Integer Range excludes its upper bound, so the roll is 1 to 100 and id works as a
        // percentage. For example, id 30 succeeds on rolls 1 to 30, id 0 or less never succeeds,
        // and 100 or more always does.
        int probabilityArgument = UnityEngine.Random.Range(1, 101);
        if (probabilityArgument <= id)
        {

            return true;
        }
        return false;
    }

    public void buysuccess(string pid)
    {
        print("支付成功");
        // Each recognised product id passes its own numeric id as BuyCallBack's first argument,
        // with the same four trailing values. An unrecognised id does nothing.
        if (pid == "jblb1")
        {
            SdkManager.GetInstance().BuyCallBack("1", "1", "0", "0", "0");
        }
        else if (pid == "jblb2")
        {
            SdkManager.GetInstance().BuyCallBack("2", "1", "0", "0", "0");
        }
        else if (pid == "jblb3")
        {
            SdkManager.GetInstance().BuyCallBack("3", "1", "0", "0", "0");
        }
        else if (pid == "zslb1")
        {
            SdkManager.GetInstance().BuyCallBack("4", "1", "0", "0", "0");
        }
        else if (pid == "zslb2")
        {
            SdkManager.GetInstance().BuyCallBack("5", "1", "0", "0", "0");
        }
        else if (pid == "zslb3")
        {
            SdkManager.GetInstance().BuyCallBack("6", "1", "0", "0", "0");
        }
        else if (pid == "xslb")
        {
            SdkManager.GetInstance().BuyCallBack("12", "1", "0", "0", "0");
        }
        else if (pid == "zjsqtc")
        {
            SdkManager.GetInstance().BuyCallBack("13", "1", "0", "0", "0");
        }
        else if (pid == "viptc")
        {
            SdkManager.GetInstance().BuyCallBack("14", "1", "0", "0", "0"); 
        }
        else if (pid == "wpgyb")
        {
            SdkManager.GetInstance().BuyCallBack("15", "1", "0", "0", "0");
        }
        else if (pid == "lb1")
        {
            SdkManager.GetInstance().BuyCallBack("16", "1", "0", "0", "0");
        }
        else if (pid == "lb2")
        {
            SdkManager.GetInstance().BuyCallBack("17", "1", "0", "0", "0");
        }
        else if (pid == "lb3")
        {
            SdkManager.GetInstance().BuyCallBack("18", "1", "0", "0", "0");
        }
        else if (pid == "lb4")
        {
            SdkManager.GetInstance().BuyCallBack("19", "1", "0", "0", "0");
        }
        else if (pid == "lb5")
        {
            SdkManager.GetInstance().BuyCallBack("20", "1", "0", "0", "0");
        }
        else if (pid == "jblb4")
        {
            SdkManager.GetInstance().BuyCallBack("24", "1", "0", "0", "0");
        }
        else if (pid == "zslb4")
        {
            SdkManager.GetInstance().BuyCallBack("25", "1", "0", "0", "0");
        }
        else if(pid == "sld1")
        {
            SdkManager.GetInstance().BuyCallBack("26", "1", "0", "0", "0");
        }
        else if (pid == "htgy")
        {
            SdkManager.GetInstance().BuyCallBack("27", "1", "0", "0", "0");
        }
        else if (pid == "qdj")
        {
            SdkManager.GetInstance().BuyCallBack("30", "1", "0", "0", "0");
        }
        else if (pid == "cztc")
        {
            SdkManager.GetInstance().BuyCallBack("32", "1", "0", "0", "0");
           
        }
        else if (pid == "fhb")
        {
            SdkManager.GetInstance().BuyCallBack("33", "1", "0", "0", "0");
            
        }
        else if (pid == "ylbzbj")
        {
            SdkManager.GetInstance().BuyCallBack("34", "1", "0", "0", "0");
        }
        else if (pid == "jpb")
        {
            SdkManager.GetInstance().BuyCallBack("41", "1", "0", "0", "0");
        }
        else if (pid == "jyqlh")
        {
            SdkManager.GetInstance().BuyCallBack("43", "1", "0", "0", "0");
        }
        else if (pid == "qqlb")
        {
            SdkManager.GetInstance().BuyCallBack("44", "1", "0", "0", "0");
        }
        else if (pid == "sbqq")
        {
            SdkManager.GetInstance().BuyCallBack("45", "1", "0", "0", "0");
        }
        else if (pid == "quguanggao")
        {
            // Stores showads as 1, then hides the ads panel and button. GameObject.Find only
            // returns active objects, while transform.Find also reaches an inactive adsPanel
            // child.
            PlayerPrefs.SetInt("showads", 1);
            GameObject adsPanel = GameObject.Find("MainCanvas").transform.Find("adsPanel").gameObject;
            adsPanel.SetActive(false);
            GameObject removeAdsButton = GameObject.Find("MainCanvas/PanelPresent/removeads");
            removeAdsButton.SetActive(false);
        }
    }

    //---------------------------观看广告状态----------------------------
    public void viewsuccess()
    {
        // viewstate must be set before the ad result arrives. Values 1, 2 and 3 each call the
        // matching success method on a component found in the scene or on singlenode; any other
        // value does nothing.
        if (viewstate == 1)//奖励升级
        {        
        GameObject go = GameObject.Find("EquipCanvas/Panel");
        go.GetComponent<EquipManager>().viewLevelUpsuccess();
        }

        else if (viewstate == 2)//武器碎片
        {
            GameObject go = GameObject.Find("weaponCanvas(Clone)/weaponUpgradePanel");
            go.GetComponent<WeaponPartUI>().viewUpgrafesuccess();
        }
        else if (viewstate == 3)//成就领取
        {
            
            singlenode.GetComponent<MissionModel>().clickgetsuccess();
           
        }
    }
}
