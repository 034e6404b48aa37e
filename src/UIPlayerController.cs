/*
 * Controls the player model on the equipment screen. It puts in a gun model for the equipped
 * weapon, turns the model by horizontal drags, switches the animator between idle and aim, and
 * tweens the model to and from a close-up pose. Other code reaches it through global events,
 * including "GetUIPlayer", which returns this object. The weapon, state and lookup events stay
 * registered for the object's lifetime, while the close-up events are registered only while it is
 * enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Text;
using DG.Tweening;

public class UIPlayerController : MonoBehaviour
{
    GameObject m_UIplayerGun;

    GameObject m_gameobject;
    GameObject m_gun;
    Animator m_animator;

    Vector2 m_lastpoint;

    Vector3 m_rotation;

    /// <summary>
    /// Animator integer parameter name and its two values: 0 for idle and 1 for aim.
    /// </summary>
    private string str_UIPlayerState = "State";
    private int m_state_Idle = 0;
    private int m_state_Aim = 1;

    private Vector3 m_initPos;
    private Vector3 m_initScale;

    private Vector3 m_targetPos;
    private Vector3 m_targetScale;

    // Use this for initialization
    void Awake()
    {
        m_rotation = Vector3.zero;
        vp_GlobalEvent.Register(EventName.WEAPONEQUIPCHANGE, ChangeUIPlayerWeapon);
        vp_GlobalEvent.Register("ChangeUIPlayerState", ChangeUIPlayerState);
        vp_GlobalEvent<int>.Register("ChangeUIPlayerStateByID", ChangeUIPlayerState);
        vp_GlobalEventReturn<GameObject>.Register("GetUIPlayer", GetUIPlayer);

        m_gameobject = this.gameObject;
        m_animator = GetComponent<Animator>();
        // The PlayerGun child is the placeholder whose parent and local transform each loaded gun
        // takes; it is hidden after the first swap.
        m_UIplayerGun = m_gameobject.transform.GetComponentInChildren<PlayerGun>().gameObject;
    }

    void Start()
    {
        ChangeUIPlayerWeapon();
        InitPlayerModelInfo(); 
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.WEAPONEQUIPCHANGE,ChangeUIPlayerWeapon);
        vp_GlobalEvent.Unregister("ChangeUIPlayerState",ChangeUIPlayerState);
        vp_GlobalEvent<int>.Unregister("ChangeUIPlayerStateByID", ChangeUIPlayerState);
        vp_GlobalEventReturn<GameObject>.Unregister("GetUIPlayer",GetUIPlayer);
        vp_GlobalEvent.Unregister(EventName.GOTOEQUIPUIMODEL, ChangePlayerModel);
        vp_GlobalEvent.Unregister(EventName.EXITEQUIPMODEL, ResetPlayerModel);
    }

    private GameObject GetUIPlayer()
    {
        return m_gameobject;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_lastpoint = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Turns by the horizontal drag step; for example, moving from x 300 to 280 rotates +20
        // degrees about y, while x and z stay 0.
        m_rotation.y = m_lastpoint.x - eventData.position.x;
        m_animator.transform.Rotate(m_rotation);

        m_lastpoint.x = eventData.position.x;
    }

    public void OnEndDrag(PointerEventData eventData)
    {

    }

    public void OnDrop(PointerEventData eventData)
    {
        m_rotation.y = m_lastpoint.x - eventData.position.x;
        m_animator.transform.Rotate(m_rotation);
    }

    private void ChangeUIPlayerState()
    {
        // Leaving aim first sets the angles to (0,180,0) and then rotates another 180, so the
        // model ends at y 0. ChangeUIPlayerStateByID with idle leaves it at y 180.
        if (m_animator.GetInteger(str_UIPlayerState) == m_state_Aim)
        {
            ChangeUIPlayerState(m_state_Idle);

            m_rotation.y = 180;
            m_animator.transform.Rotate(m_rotation);
        }
        else
        {
            ChangeUIPlayerState(m_state_Aim);
        }
    }

    private void ChangeUIPlayerState(int _state)
    {
        m_animator.SetInteger(str_UIPlayerState, _state);

        if (_state == m_state_Idle)
        {
            m_rotation.y = 180;
            m_animator.transform.localEulerAngles = m_rotation;
        }
    }

    public void ChangeUIPlayerWeapon()
    {
        StringBuilder res = new StringBuilder();
        res.Append("items/");
        // Builds a Resources path from the model name of weapon slot 0, "items/" followed by that
        // name.
        res.Append(PlayerDataManager.GetInstance().m_weaponData[0].wpn_model);

        if (m_gun)
        {
            // Destroy takes effect at the end of the frame; the new gun is created and placed in
            // the same call.
            Destroy(m_gun);
        }

        m_gun = Instantiate(Resources.Load(res.ToString())) as GameObject;
        m_gun.transform.SetParent(m_UIplayerGun.transform.parent);
        m_gun.transform.localPosition = m_UIplayerGun.transform.localPosition;
        m_gun.transform.localRotation = m_UIplayerGun.transform.localRotation;
        m_gun.transform.localScale = m_UIplayerGun.transform.localScale;

        m_UIplayerGun.SetActive(false);
    }

    private void InitPlayerModelInfo()
    {
        m_initPos = transform.localPosition;
        m_initScale = transform.localScale;

        m_targetPos = new Vector3(-230, -380, 691);
        m_targetScale = new Vector3(360, 360, 360);

        // Finishes any running tweens on this transform at once.
        m_gameobject.transform.DOComplete();
    }

    public void ChangePlayerModel()
    {
        m_gameobject.transform.DOLocalMove(m_targetPos, 0.5f);
        m_gameobject.transform.DOScale(m_targetScale, 0.5f);
        m_gameobject.transform.DORotate(new Vector3(0, 180, 0), 1f);
    }

    /// <summary>
    /// Only position and scale are restored; the rotation set by ChangePlayerModel remains.
    /// </summary>
    public void ResetPlayerModel()
    {
        m_gameobject.transform.DOLocalMove(m_initPos, 0.5f);
        m_gameobject.transform.DOScale(m_initScale, 0.5f);
    }

    void OnEnable()
    {
        // Registered on enable and removed on disable, so they stay one each across repeated
        // enable and disable.
        vp_GlobalEvent.Register(EventName.GOTOEQUIPUIMODEL, ChangePlayerModel);
        vp_GlobalEvent.Register(EventName.EXITEQUIPMODEL, ResetPlayerModel);
    }

    void OnDisable()
    {
        vp_GlobalEvent.Unregister(EventName.GOTOEQUIPUIMODEL, ChangePlayerModel);
        vp_GlobalEvent.Unregister(EventName.EXITEQUIPMODEL, ResetPlayerModel);
    }
}
