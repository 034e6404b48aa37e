/*
 * Lets the player drag a weapon model shown elsewhere in the UI: each drag callback this object
 * receives is passed straight to the UIWeaponController found at Start, and each time the object
 * is shown the model's rotation is reset to a fixed pose.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DrogWeaponController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private UIWeaponController m_UIWeaponController;

    void Awake()
    {
    }

    void OnDestroy()
    {
    }

    void Start()
    {
        GameObject uiWeapon = vp_GlobalEventReturn<GameObject>.Send("GetUIWeapon");
        if (uiWeapon != null)
        {
            m_UIWeaponController = uiWeapon.GetComponent<UIWeaponController>();
        }
        // The first OnEnable comes before this lookup, so the first show resets the pose here.
        OnEnable();
    }

    /// <summary>
    /// All three drag handlers rely on the Start lookup having found the controller.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        m_UIWeaponController.OnBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        m_UIWeaponController.OnDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        m_UIWeaponController.OnEndDrag(eventData);
    }

    void OnEnable()
    {
        if (m_UIWeaponController != null)
        {
            m_UIWeaponController.transform.eulerAngles = new Vector3(270f, 96f, 0f);
        }
    }
}
