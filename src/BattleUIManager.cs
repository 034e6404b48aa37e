using UnityEngine;

/// <summary>
/// The battle screen; its masks (child "EventMask" for E_commom) block input while shown.
/// </summary>
public class BattleUIManager : MonoBehaviour
{
    public enum HideMaskType
    {
        E_commom
    }

    public static BattleUIManager Instance;

    private GameObject[] m_masks;

    private void Awake()
    {
        Instance = this;
        m_masks = new GameObject[] { transform.Find("EventMask").gameObject };
    }

    public void HideEventMask(bool on, HideMaskType type)
    {
        m_masks[(int)type].SetActive(on);
    }
}
