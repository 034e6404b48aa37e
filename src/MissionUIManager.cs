/*
 * Runs the mission panel, which has two tabs of mission rows: daily (tab 0) and main line (tab 1).
 * Awake caches each tab's content, select image, scroll view and red dot, and creates one row per
 * mission in MissionManager. OnEnable shows the daily tab, refreshes everything and subscribes to
 * the back, claim-reward and network-time events, and OnDisable removes those subscriptions. A
 * claim from a row arrives in AcceptReceiveAwardMsg, which stores the mission and calls
 * ReceiveAward; that updates MissionManager, refreshes the rows and red dots, and opens the award
 * popup.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MissionUIManager : MonoBehaviour
{
	public GameObject m_missionPrefab;
	public float duration = 0.33f;
	
	
	private System.Collections.Generic.List<GameObject> 	m_dailyTaskList;
	private System.Collections.Generic.List<GameObject> 	m_mainTaskList;
	/// <summary>
	/// Tab index and mission type are tied by value: the tab at index i shows the type whose value
	/// is i + 1.
	/// </summary>
	private MissionDataManager.EN_MissionType 				m_currentType = MissionDataManager.EN_MissionType.e_daily;
	private System.Collections.Generic.List<Transform>		m_contents;
	private System.Collections.Generic.List<GameObject>		m_selects;
	private System.Collections.Generic.List<ScrollRect>		m_scrolls;
	private System.Collections.Generic.List<GameObject>		m_redPoints;
	private GameObject										m_awardPop;

	/// <summary>
	/// Set by AcceptReceiveAwardMsg; AcceptNetTimeMsg and ReceiveAward both read this last-received
	/// mission.
	/// </summary>
	private MissionDataManager.STR_MissionContent			m_currentContent;
	
#region lifecycle
	private void Awake()
	{
		m_awardPop = transform.Find("AwardPop").gameObject;
		
		m_contents = new System.Collections.Generic.List<Transform>();
		for(int i=0; i<2; i++)
		{
			string path = string.Format("{0}{1}{2}", "MissionScoll/Scoll", i+1, "/Content");
			m_contents.Add(transform.Find(path));
		}

		m_selects = new System.Collections.Generic.List<GameObject>();
		for(int i=0; i<2; i++)
		{
			string path = string.Format("{0}{1}{2}", "BottomBoard/Mission", i+1, "/SelectImg");
			m_selects.Add(transform.Find(path).gameObject);
		}

		m_scrolls = new System.Collections.Generic.List<ScrollRect>();
		for(int i=0; i<2; i++)
		{
			string path = string.Format("{0}{1}", "MissionScoll/Scoll", i+1);
			m_scrolls.Add(transform.Find(path).GetComponent<ScrollRect>());
		}

		m_redPoints = new System.Collections.Generic.List<GameObject>();
		for(int i=0; i<2; i++)
		{
			string path = string.Format("{0}{1}{2}", "BottomBoard/Mission", i+1, "/NewMess");
			m_redPoints.Add(transform.Find(path).gameObject);
		}

		// Rows are built once here from the current list counts; later refreshes reuse these rows
		// by index.
		CreateMissionUI();
	}

	private void Start()
	{
	    // Start runs after the first OnEnable, so the popup starts hidden even though the panel
	    // was enabled first.
	    HideAwardPop();
	}

	private void OnEnable()
	{
		DisPlayMissionByType(MissionDataManager.EN_MissionType.e_daily);
		RefreshAll();
		vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, backFromMissionUI);
		vp_TargetEvent<MissionDataManager.STR_MissionContent>.Register(transform, EventName.MISSIONRECEIVEAWARD, AcceptReceiveAwardMsg);
		vp_GlobalEvent<bool>.Register(EventName.GETNETTIMERESULT, AcceptNetTimeMsg);
	}
	
	private void OnDisable()
	{
		vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, backFromMissionUI);
		vp_TargetEvent<MissionDataManager.STR_MissionContent>.Unregister(transform, EventName.MISSIONRECEIVEAWARD, AcceptReceiveAwardMsg);
		vp_GlobalEvent<bool>.Unregister(EventName.GETNETTIMERESULT, AcceptNetTimeMsg);
	}
#endregion

#region 私有方法
	/// <summary>  管理创建任务  </summary>
	private void CreateMissionUI()
	{
		m_dailyTaskList = new System.Collections.Generic.List<GameObject>();
		System.Collections.Generic.List<MissionDataManager.STR_MissionContent> dailyList = MissionManager.Instance.m_dailyMissionList;
		for(int i=0; i<dailyList.Count; i++)
		{
			// Rows are stacked 140 units apart, starting at -66: row 0 at y -66 and row 2 at y
			// -346.
			Vector3 pos = new Vector3(0, -66 + -140*i, 0);
			GameObject go = Instantiate(m_missionPrefab, pos, Quaternion.identity) as GameObject;
			// Passing false keeps pos as the local position inside Content, not as a world
			// position.
			go.transform.SetParent(m_contents[0], false);
			m_dailyTaskList.Add(go);
		}

		m_mainTaskList = new System.Collections.Generic.List<GameObject>();
		System.Collections.Generic.List<MissionDataManager.STR_MissionContent> mainList = MissionManager.Instance.m_mainMissionList;
		for(int i=0; i<mainList.Count; i++)
		{
			Vector3 pos = new Vector3(0, -66 + -140*i, 0);
			GameObject go = Instantiate(m_missionPrefab, pos, Quaternion.identity) as GameObject;
			go.transform.SetParent(m_contents[1], false);
			m_mainTaskList.Add(go);
		}
	}

	/// <summary>  刷新所有任务  </summary>
	private void RefreshAll()
	{
		RefreshMissionUI(MissionDataManager.EN_MissionType.e_null);
		RefreshRedPoint();
	}

	/// <summary>  刷新当前类型的任务UI  </summary>
	private void RefreshMissionUI(MissionDataManager.EN_MissionType type = MissionDataManager.EN_MissionType.e_null)
	{
		// The manager refreshes both mission lists whatever type is asked for; the type only
		// limits which rows are redrawn.
		MissionManager.Instance.RefreshCurrentMission(MissionDataManager.EN_MissionType.e_null);
		if(type == MissionDataManager.EN_MissionType.e_null || type == MissionDataManager.EN_MissionType.e_daily)
		{
			System.Collections.Generic.List<MissionDataManager.STR_MissionContent> dailyList = MissionManager.Instance.m_dailyMissionList;
			// Indexes the manager's list by row, so that list must still have at least as many
			// entries as rows were created in Awake.
			for(int i=0; i<m_dailyTaskList.Count; i++)
			{
				MissionModel module = m_dailyTaskList[i].GetComponent<MissionModel>();
				module.RefreshSingleMission(dailyList[i]);
			}
		}
		if(type == MissionDataManager.EN_MissionType.e_null || type == MissionDataManager.EN_MissionType.e_mainLine)
		{
			System.Collections.Generic.List<MissionDataManager.STR_MissionContent> mainList = MissionManager.Instance.m_mainMissionList;
			for(int i=0; i<m_mainTaskList.Count; i++)
			{
				MissionModel module = m_mainTaskList[i].GetComponent<MissionModel>();
				module.RefreshSingleMission(mainList[i]);
			}
		}
	}

    /// <summary>  根据是否有任务已完成未领取显示小红点  </summary>
	private void RefreshRedPoint()
	{
		for(int i=0; i<2; i++)
		{
			// The cast happens before the + 1, so i = 0 asks about the type whose value is 1,
			// which is the daily tab's red dot.
			if(MissionManager.Instance.IsAnyMissionCompleteNotGetByType((MissionDataManager.EN_MissionType)i +1))
			{
				m_redPoints[i].SetActive(true);
			}
			else
			{
				m_redPoints[i].SetActive(false);
			}
		}
	}

	/// <summary>  按类型显示任务  </summary>
	private void DisPlayMissionByType(MissionDataManager.EN_MissionType type)
	{
		m_currentType = type;
		
		for(int i=0; i<2; i++)
		{
			if((int)type - 1 == i)
			{
				// Resets the shown tab's content to y 264 so the list starts at its top.
				m_contents[i].localPosition = new Vector3(0, 264, 0);
				m_contents[i].parent.gameObject.SetActive(true);
				m_selects[i].gameObject.SetActive(true);
			}
			else
			{
				m_contents[i].parent.gameObject.SetActive(false);
				m_selects[i].gameObject.SetActive(false);
			}
			// Both scroll views stop any leftover inertia, so the reset position is not moved
			// again right away.
			m_scrolls[i].StopMovement();
		}
		PlayAnimation(m_currentType);
	}

	/// <summary>  获取奖励显示奖励弹窗  </summary>
	private void ShowAwardPop(System.Collections.Generic.List<GameDefine.ObjectInfo> objList)
	{
		m_awardPop.SetActive(true);
		System.Collections.Generic.List<GameObject> awards = new System.Collections.Generic.List<GameObject>();
		for(int i=0; i<3; i++)
		{
			GameObject t = m_awardPop.transform.Find("AwardPanel/Award" + (i+1)).gameObject;
			// Reads indices 0 to 2, so objList needs at least three entries; -1 hides that popup
			// slot.
			if(objList[i].objectNum == -1)
			{
				t.SetActive(false);
			}
			else
			{
				awards.Add(t);
				// icon
				Image icon = t.transform.Find("Icon").GetComponent<Image>();
				icon.sprite = IconManager.Instance.GetSpriteOfItemByItemId(objList[i].objectId);
				// The icon takes its sprite's native size after each change of sprite.
				icon.SetNativeSize();
				// Num
				Text num = t.transform.Find("Num").GetComponent<Text>();
				num.text = string.Format("x{0}", objList[i].objectNum);
				// Board
				Image board = t.transform.Find("Board").GetComponent<Image>();
				board.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(objList[i].objectType, objList[i].objectId);
				t.SetActive(true);
			}
			
		}
	}
#endregion

#region 公共方法
	public void HideAwardPop()
	{
		m_awardPop.SetActive(false);
	}
    /// <summary>  MissionMainPanel  Scroll View  Button事件  </summary>
	public void ClickButton(int index)
	{
		// index is the mission type value for the tab; clicking the tab already shown does
		// nothing, so there is no sound and no new animation.
		if(index != (int)m_currentType)
		{
			DisPlayMissionByType((MissionDataManager.EN_MissionType)index);
                         AudioMusicManager.PlayEffectByID("UI_button");//音效
		}
	}

	/// <summary>  MissionManager 接受领取奖励消息  </summary>
	public void AcceptReceiveAwardMsg(MissionDataManager.STR_MissionContent content)
	{
		m_currentContent = content;
		if(m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_buyVip
			|| m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy1
			|| m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy2
			|| m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy3)
		{
			print("vip每日奖励");
			ReceiveAward();
		}
		else
		{
			ReceiveAward();
		}
	}

	private void ReceiveAward()
	{
		// The order matters: the manager records the claim first, so RefreshAll redraws rows and
		// red dots from the new state before the popup opens.
		MissionManager.Instance.ReceiveAward(m_currentContent);
		RefreshAll();
		ShowAwardPop(m_currentContent.objList);
	}

	/// <summary>  请求网络时间后的回调  </summary>
    private void AcceptNetTimeMsg(bool isSuc)
    {
    	// A failed time request only shows the network error popup; no reward is granted.
    	if(!isSuc)
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, true);
        }
    	else
    	{
    		if(m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_buyVip)
    		{
	            // The VIP reward is given at most once per net-time day: only a net date later
	            // than the saved date pays out, and that net time is saved right after.
	            if(NetTimeManager.Instance.m_netTime.Date  > SaveManager.Instance.getLastGetVipAwardDate().Date)
	            {
	                ReceiveAward();
	                SaveManager.Instance.saveLastGetVipAwardDate(NetTimeManager.Instance.m_netTime);
	            }
    		}
    		else if(m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy1 
    			|| m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy2
    			|| m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy3)
    		{
    			// The net date must equal the local date, because the window bounds below take
    			// today's local date from DateTime.Parse.
    			if(NetTimeManager.Instance.m_netTime.Date != System.DateTime.Now.Date)
    			{
    				PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "Please network to synchronize the local time");
    				return;
    			}
    			System.DateTime time = NetTimeManager.Instance.m_netTime;
    			// Bounds are inclusive, so 19:30 falls in the second window and marks slot 1;
    			// 15:00 matches none and only shows the popup.
    			if(time >= System.DateTime.Parse("12:00") && time <= System.DateTime.Parse("14:00"))
    			{
					EnergyMgr.Instance.m_timeOverArray[0] = 2;
				}
				else if(time >= System.DateTime.Parse("18:00") && time <= System.DateTime.Parse("20:00"))
				{
					EnergyMgr.Instance.m_timeOverArray[1] = 2;
				}
				else if(time >= System.DateTime.Parse("21:00") && time <= System.DateTime.Parse("23:00"))
				{
					EnergyMgr.Instance.m_timeOverArray[2] = 2;
				}
				else
				{
					PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "Please network to synchronize the local time");
					return;
				}
				ReceiveAward();
    		}
    	}
    }

	/// <summary>  返回NewMain  </summary>
	void backFromMissionUI()
	{
	    MainFunc.back();
	}
#endregion

#region 动画方法
	private void PlayAnimation(MissionDataManager.EN_MissionType type)
	{
		if(type == MissionDataManager.EN_MissionType.e_null || type == MissionDataManager.EN_MissionType.e_daily)
		{
			for(int i=0; i<m_dailyTaskList.Count; i++)
			{
				m_dailyTaskList[i].transform.localScale = Vector3.zero;
				// Each row scales up over its own duration, which staggers them: with duration
				// 0.33, row 0 takes 0.165 s and row 2 takes 0.495 s.
				m_dailyTaskList[i].transform.DOScale(Vector3.one, duration/2*(i+1));
			}
		}
		if(type == MissionDataManager.EN_MissionType.e_null || type == MissionDataManager.EN_MissionType.e_mainLine)
		{
			for(int i=0; i<m_mainTaskList.Count; i++)
			{
				m_mainTaskList[i].transform.localScale = Vector3.zero;
				m_mainTaskList[i].transform.DOScale(Vector3.one, duration/2*(i+1));
			}
		}
	}
#endregion

}
