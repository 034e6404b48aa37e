using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ranking screen: one PowerStageItem row (from m_itemPrefab) under "grid" per power stage, and the
/// award popup "AwardPop" with a cell per award cloned from "AwardPop/grid/awardItem".
/// </summary>
public class RankUI : MonoBehaviour
{
    public GameObject m_itemPrefab;

    private GameObject m_awardPop;
    private GameObject m_awardItem;
    private List<AwardItem> m_cells = new List<AwardItem>();

    private void Awake()
    {
        m_awardPop = transform.Find("AwardPop").gameObject;
        m_awardItem = transform.Find("AwardPop/grid/awardItem").gameObject;
        // The template stays hidden and is only cloned. Clones are switched on when filled.
        m_awardItem.SetActive(false);
        m_awardPop.SetActive(false);
    }

    private void Start()
    {
        Transform grid = transform.Find("grid");
        List<PowerStage> stages = RankManager.Instance.PowerStages;
        for (int i = 0; i < stages.Count; i++)
        {
            GameObject go = Instantiate(m_itemPrefab);
            // Passing false keeps the prefab's local layout under the grid.
            go.transform.SetParent(grid, false);
            PowerStageItem item = go.GetComponent<PowerStageItem>();
            item.m_parentUI = this;
            // i is the stage's index in PowerStages.
            item.UpdateUI(stages[i].m_awards, i);
        }
    }

    public void ShowPowerAward(GameDefine.ObjectInfo[] awards)
    {
        m_awardPop.SetActive(true);
        for (int i = 0; i < awards.Length; i++)
        {
            // Cells are created only when needed and reused afterwards. The list grows to the
            // largest award count shown so far.
            if (i == m_cells.Count)
            {
                GameObject go = Instantiate(m_awardItem);
                go.transform.SetParent(m_awardItem.transform.parent, false);
                m_cells.Add(go.GetComponent<AwardItem>());
            }
            m_cells[i].gameObject.SetActive(true);
            m_cells[i].UpdateUI(awards[i]);
        }
        // Hides cells left over from an earlier, longer award list.
        for (int i = awards.Length; i < m_cells.Count; i++)
        {
            m_cells[i].gameObject.SetActive(false);
        }
    }
}
