/*
 * Shows one mission row. Awake caches the description text and three award and three state child
 * objects by path. RefreshSingleMission fills them from a mission entry and keeps that entry for
 * the reward buttons. ClickGetAward sends the stored entry, and clickgetsuccess sends a doubled
 * copy, as MISSIONRECEIVEAWARD to the transform four levels up, where the mission panel listens.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionModel : MonoBehaviour
{
	private Text                          m_describe;
	private System.Collections.Generic.List<GameObject>  m_awards;
	private System.Collections.Generic.List<GameObject>  m_states;

	private MissionDataManager.STR_MissionContent m_content;
	
	
#region lifeCycle
	private void Awake()
	{
		m_describe = transform.Find("Describe").GetComponent<Text>();

		m_awards = new System.Collections.Generic.List<GameObject>();
		// The prefab must have AwardPanel/Award1 to Award3; a missing child makes trans null and
		// the Add line throws.
		for(int i=0; i<3; i++)
		{
			Transform trans = transform.Find("AwardPanel/Award" + (i+1));
			m_awards.Add(trans.gameObject);
			
		}

		m_states = new System.Collections.Generic.List<GameObject>();
		for(int i=0; i<3; i++)
		{
			Transform trans = transform.Find("StatePanel/State" + (i+1));
			m_states.Add(trans.gameObject);
		}
	}
	
	private void Start()
	{
	    
	}

	private void Update()
	{
	
	}
#endregion

#region 普通方法

	/// <summary>  刷新显示单条任务信息 </summary>
	public void RefreshSingleMission(MissionDataManager.STR_MissionContent content)
	{
		m_content = content;
		m_describe.text = content.describe;
		System.Collections.Generic.List<GameDefine.ObjectInfo> infos = content.objList;
		for(int i=0; i<3; i++)
		{
			// Reads indices 0 to 2 without a bounds check, so objList needs at least three
			// entries; an objectNum of -1 marks an empty slot and hides it.
			if(infos[i].objectNum == -1)
			{
				m_awards[i].SetActive(false);
			}
			else
			{
				//icon
				Image icon = m_awards[i].transform.Find("Icon").GetComponent<Image>();
				icon.sprite = IconManager.Instance.GetSpriteOfItemByItemId(infos[i].objectId);
				//num
				Text num = m_awards[i].transform.Find("Num").GetComponent<Text>();
				num.text = string.Format("x{0}", infos[i].objectNum);
				//board
				Image board = m_awards[i].transform.Find("board").GetComponent<Image>();
				board.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(infos[i].objectType, infos[i].objectId);
				m_awards[i].SetActive(true);
			}
		}
		//state
		for(int j=0; j<3; j++)
		{
			// State objects are matched by enum value minus one, so a state whose value is 1 shows
			// m_states[0] and hides the other two.
			if(j == (int)content.state - 1) m_states[j].SetActive(true);
			else m_states[j].SetActive(false);
		}
		switch(content.state)
		{
			case MissionDataManager.EN_missionState.e_unComplete:
			{
			    GameObject gm_uncomplete = m_states[(int)content.state - 1];
				// Missions with a countable condition show progress such as "3/10" in State_1; all
				// others show State_2 instead.
				if(content.condition.conditionType == MissionDataManager.EN_conditionType.e_canAdd)
				{
					Text t = gm_uncomplete.transform.Find("State_1").GetComponent<Text>();
					string str = string.Format("{0}/{1}", content.condition.conditionCurrentNum, content.condition.conditionMaxNum);
					t.text = str;
					t.gameObject.SetActive(true);
					gm_uncomplete.transform.Find("State_2").gameObject.SetActive(false);
				}
				else
				{
					gm_uncomplete.transform.Find("State_1").gameObject.SetActive(false);
					gm_uncomplete.transform.Find("State_2").gameObject.SetActive(true);
				}
			}
			break;
			case MissionDataManager.EN_missionState.e_getAward:
			break;
			case MissionDataManager.EN_missionState.e_complete:
			break;
		}
	}

	/// <summary>  点击“领取奖励”按钮 </summary>
	public void ClickGetAward()
	{
		//transform.parent 代表content  transform.parent.parent 代表scroll ...
		vp_TargetEvent<MissionDataManager.STR_MissionContent>.Send(transform.parent.parent.parent.parent, EventName.MISSIONRECEIVEAWARD, m_content, vp_TargetEventOptions.DontRequireReceiver);
		print("日常任務===="+transform.parent.parent.parent.parent);
		print("日常任务===="+ EventName.MISSIONRECEIVEAWARD + "--------"+ m_content.objList.ToString());
             AudioMusicManager.PlayEffectByID("UI_button");//音效
	}

    public void ClickGetAward2()
    {
        Debug.Log("双倍奖励");
        // Records this row and view state 3 in UIData before the ad is shown.
        UIData._Instance.singlenode = this.gameObject;
        UIData._Instance.viewstate = 3;
        UIData._Instance.ShowAdXX();
    }

    public void clickgetsuccess()
    {
        // objList is copied, so the doubling below leaves m_content's rewards as they are.
        MissionDataManager.STR_MissionContent content = m_content;
        content.objList = new System.Collections.Generic.List<GameDefine.ObjectInfo>(m_content.objList);
        for (int k = 0; k < content.objList.Count; k++)
        {
            GameDefine.ObjectInfo info = content.objList[k];
            print(info.objectType.ToString());
            print(info.objectId.ToString());
            print(info.objectNum.ToString());

            // Slots marked -1 stay -1, so empty reward slots remain hidden in the award popup; a
            // count of 5 becomes 10.
            if (info.objectNum >= 0)
            {
                info.objectNum = info.objectNum * 2;
            }
			// Writing the changed info back stores the doubled count in the copied list's entry.
			content.objList[k] = info;
        }
       
        vp_TargetEvent<MissionDataManager.STR_MissionContent>.Send(transform.parent.parent.parent.parent, EventName.MISSIONRECEIVEAWARD, content, vp_TargetEventOptions.DontRequireReceiver);
        AudioMusicManager.PlayEffectByID("UI_button");//音效
    }
#endregion
}
