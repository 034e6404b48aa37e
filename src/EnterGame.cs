/*
 * On click, sets the menu scene as the next scene, loads the loading scene, runs the saved
 * day-of-year check and stores the preference "toggle" as 1.
 */
using UnityEngine.UI;
using UnityEngine;
using BestHTTP;
using SimpleJSON;
using LogSystem;

using UnityEngine.EventSystems;

public class EnterGame : MonoBehaviour, IPointerClickHandler  // 必须实现 IPointerClickHandler 接口
{
    public string haha;
	// Use this for initialization
	void Start ()
	{
		
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        GlobalData.m_nextScene = "MenuScene";
        Application.LoadLevel("loading");
        SaveManager.Instance.checkTodayDayOfYear();
        PlayerPrefs.SetInt("toggle", 1);
    }
}
