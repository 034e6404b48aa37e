/*
 * Shows one score-stage entry of the rank screen. Awake caches the child parts and hides the
 * template award item. UpdateUI writes the target score, clones one AwardItem per reward into the
 * grid, and sets the claim state from RankManager.PowerStages at the given index. The claim
 * button, added on enable and removed on disable, shows the rewards through m_parentUI and claims
 * the stage from RankManager.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class PowerStageItem : MonoBehaviour
{
    private Transform                 m_trans;
    private Text                      m_describeText;
    private HorizontalLayoutGroup     m_grid;
    private AwardItem                 m_item;
    private Button                    m_getAwardButton;
    private GameObject                m_uncompleteText;
    private GameObject                m_completeText;
    private int                       m_index;
    /// <summary>
    /// Must be set before the button is clicked, because OnGetAward calls it without a check.
    /// </summary>
    public RankUI                     m_parentUI;
    private GameDefine.ObjectInfo[]   m_awards;

    private void Awake()
    {
        m_trans = transform;
        m_describeText = m_trans.Find("Describe").GetComponent<Text>();
        m_grid = m_trans.Find("grid").GetComponent<HorizontalLayoutGroup>();
        m_item = m_trans.Find("grid/awardItem").GetComponent<AwardItem>();
        // The template stays inactive; only its clones made in UpdateUI are shown.
        m_item.gameObject.SetActive(false);
        m_getAwardButton = m_trans.Find("getAwardButton").GetComponent<Button>();
        m_uncompleteText = m_trans.Find("uncompleteText").gameObject;
        m_completeText = m_trans.Find("completeText").gameObject;
    }

    private void OnEnable()
    {
        // OnDisable removes all listeners, so each enable leaves exactly one click handler.
        m_getAwardButton.onClick.AddListener(OnGetAward);
    }

    private void OnGetAward()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_parentUI.ShowPowerAward(m_awards);
        // Claims by the stage's point value, read with the index saved by UpdateUI.
        RankManager.Instance.GetPowerStage(RankManager.Instance.PowerStages[m_index].m_point);
    }

    private void OnDisable()
    {
        m_getAwardButton.onClick.RemoveAllListeners();
    }

    public void UpdateUI(GameDefine.ObjectInfo[] awards, int index)
    {
        m_index = index;
        m_awards = awards;
        GameObject item = null;
        m_describeText.text = string.Format("挑战得分到 {0}", RankManager.Instance.PowerStages[m_index].m_point);
        for (int i = 0; i < awards.Length; i++)
        {
            item = GameObject.Instantiate(m_item.gameObject);
            item.SetActive(true);
            // Clones go under the layout group, and their local transform is reset so the group
            // places them.
            item.transform.SetParent(m_grid.transform);
            item.transform.localPosition = Vector3.zero;
            item.transform.localEulerAngles = Vector3.zero;
            item.transform.localScale = Vector3.one;
            AwardItem award = item.GetComponent<AwardItem>();
            award.UpdateUI(awards[i]);
        }
        UpdateState((EN_AWARDSTATE)RankManager.Instance.PowerStages[m_index].m_state);
    }

    public void UpdateState(EN_AWARDSTATE state)
    {
        // Of the three parts only the one matching the state is active: the button for Complete,
        // the text for UnComplete or GetAward. Any other value hides all three.
        m_getAwardButton.gameObject.SetActive(state == EN_AWARDSTATE.e_Complete);
        m_uncompleteText.SetActive(state == EN_AWARDSTATE.e_UnComplete);
        m_completeText.SetActive(state == EN_AWARDSTATE.e_GetAward);
    }
}
