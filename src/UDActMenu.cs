using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The activity center menu; its "Notice" child lists the open activities.
/// </summary>
public class UDActMenu : MonoBehaviour
{
    public void ShowNotice()
    {
        GlobalData.m_firstLogin = false;
        GameObject notice = transform.Find("Notice").gameObject;
        notice.SetActive(true);
        List<string> names = UDActMgr.Instance.m_openActList.ConvertAll(a => a.m_name);
        notice.GetComponent<Text>().text = string.Join("\n", names);
    }
}
