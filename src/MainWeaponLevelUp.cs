/*
 * Opens the weapon screen for the weapon equipped in the slot chosen by m_index (0 first, 1
 * second, 2 third) when this element is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MainWeaponLevelUp : MonoBehaviour, IPointerClickHandler
{
    public int m_index;
    protected AudioSource m_Audio;

    // Use this for initialization
    void Start()
    {
        m_Audio = gameObject.GetComponent<AudioSource>();
    }

    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 35);

        // A stored value of 1102005 gives 1102 % 100 - 1 = 1; an empty slot (0) gives -1, so no
        // navigation happens.
        int n_index = PlayerDataManager.GetInstance().GetFirstWeaponIDs() / 1000 % 100 - 1;
        if (m_index == 1)
        {
            n_index = PlayerDataManager.GetInstance().GetSecondWeaponIDs() / 1000 % 100 - 1;
        }
        else if (m_index == 2)
        {
            n_index = PlayerDataManager.GetInstance().GetThirdWeaponIDs() / 1000 % 100 - 1;
        }

        if (n_index >= 0)
        {
            MainFunc.gotoWeapon(m_index, n_index);
        }
        vp_GlobalEvent.Send(EventName.EXITEQUIPMODEL);
    }

    #endregion
}
