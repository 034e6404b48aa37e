/*
 * Shows one reward in a slot: Awake finds the board, icon and count children by name, and UpdateUI
 * shows them, takes the board and item sprites from IconManager and writes the count after an X.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardItem : MonoBehaviour
{
    private Image     m_iconImage;
    private Image     m_boardImage;
    private Text      m_numtext;
    private Transform m_trans;        
    private Text      m_name;

    private void Awake()
    {
        m_trans = transform;
        m_boardImage = m_trans.Find("board").GetComponent<Image>();
        m_iconImage = m_trans.Find("iconImage").GetComponent<Image>();
        m_numtext = m_trans.Find("numText").GetComponent<Text>();
    }

    /// <summary>
    /// Needs Awake to have run first, because it uses the cached child references; an objectNum of
    /// 5 shows as "X5".
    /// </summary>
    public void UpdateUI(GameDefine.ObjectInfo info)
    {
        m_boardImage.gameObject.SetActive(true);
        m_numtext.gameObject.SetActive(true);
        m_boardImage.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(info.objectType, info.objectId);
        m_iconImage.sprite = IconManager.Instance.GetSpriteOfItemByItemId(info.objectId);
        m_numtext.text = string.Format("X{0}", info.objectNum);
    }
}
