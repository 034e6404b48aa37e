/*
 * Shows the selected weapon model in the UI. It spins on its own until a drag turns it by hand,
 * and the spin resumes after the drag. Its scale follows the current weapon type at Awake and on
 * each WEAPONUIREFRESH event. Other code can fetch this object with the "GetUIWeapon" event while
 * it is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIWeaponController : MonoBehaviour
{
    Vector2 m_lastpoint;
    Vector3 m_rotation;

    GameObject m_gameobject;

    bool m_isAutoRotate = true;
    // Use this for initialization
    void Awake()
    {
        m_rotation = Vector3.zero;

        m_gameobject = gameObject;

        // Only x is fixed to -12; y and z keep their scene values.
        transform.localPosition = new Vector3(-12, transform.localPosition.y, transform.localPosition.z);
        SetUiWeaponScale();
    }

    // Update is called once per frame
    void Update()
    {
        // The step scales with Time.deltaTime, so the spin rate does not depend on the frame rate.
        if (m_isAutoRotate)
            transform.RotateAroundLocal(Vector3.up * 90, 1 * Time.deltaTime);
    }

    void OnEnable()
    {
        vp_GlobalEventReturn<GameObject>.Register("GetUIWeapon", GetUIWeapon);
        vp_GlobalEvent.Register(EventName.WEAPONUIREFRESH, SetUiWeaponScale);
    }

    void OnDisable()
    {
        vp_GlobalEventReturn<GameObject>.Unregister("GetUIWeapon", GetUIWeapon);
        vp_GlobalEvent.Unregister(EventName.WEAPONUIREFRESH, SetUiWeaponScale);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_lastpoint = eventData.position;
        m_isAutoRotate = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        m_isAutoRotate = false;
        // Turns about local z by the horizontal drag step; for example, moving from x 300 to 310
        // gives -10 degrees.
        m_rotation.z = m_lastpoint.x - eventData.position.x;
        transform.Rotate(m_rotation);
        m_lastpoint.x = eventData.position.x;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        m_isAutoRotate = true;
    }

    private GameObject GetUIWeapon()
    {
        return m_gameobject;
    }

    public void SetUiWeaponScale()
    {
        // Scale is chosen by m_currentDataIndex matched against EN_WpType; for example, RPG7 gives
        // 6. An index with no case keeps the previous scale.
        switch (WeaponDataManager.instance.m_currentDataIndex)
        {
            case (int)WeaponDataManager.EN_WpType.E_Magnun:
                transform.localScale = new Vector3(9f, 9f, 9f);
                break;
            case (int)WeaponDataManager.EN_WpType.E_Filger1:
            case (int)WeaponDataManager.EN_WpType.E_980:
                transform.localScale = new Vector3(8f, 8f, 8f);
                break;
            case (int)WeaponDataManager.EN_WpType.E_M4A1:
                transform.localScale = new Vector3(9f, 9f, 9f);
                break;
            case (int)WeaponDataManager.EN_WpType.E_MP5:
                transform.localScale = new Vector3(8f, 8f, 8f);
                break;
            case (int)WeaponDataManager.EN_WpType.E_RPG7:
                transform.localScale = new Vector3(6f, 6f, 6f);
                break;
            case (int)WeaponDataManager.EN_WpType.E_AM50:
            case (int)WeaponDataManager.EN_WpType.E_AR15:
            case (int)WeaponDataManager.EN_WpType.E_SR25:
                transform.localScale = new Vector3(7f,7f,7f);
                break;
            case (int)WeaponDataManager.EN_WpType.E_Sniper:
                transform.localScale = new Vector3(9f, 9f, 9f);
                break;
            default: break;
        }
    }
}
