/*
 * Slides two UI panels on and off screen with DOTween and passes enter and exit requests to a
 * SelectModeUI child. Awake records each panel's resting anchored position, and every later tween
 * starts or ends relative to those stored values, so Awake must run before any other call. Entry
 * methods snap a panel to an off-screen offset sized by its own rect and tween it back to rest.
 * Exit methods tween it out to the mirrored offset.
 */
using UnityEngine;
using DG.Tweening;

public class AnimationPosition : MonoBehaviour 
{
	//动画的时间
	public float duration;
    private RectTransform m_weapon_1;
    private Vector3 m_posWeapon_1;
    private RectTransform m_weapon_2;
    private Vector3 m_posWeapon_2;
    private RectTransform m_weapon_3;
    private Vector3 m_posWeapon_3;
    private RectTransform m_present;
    private Vector3 m_posPresent;
    private RectTransform m_btmMenu;
    private Vector3 m_posBtmMenu;
    private SelectModeUI m_selectMode;

    void Awake()
    {
        m_present = transform.Find("PanelPresent") as RectTransform;
        // Resting positions are captured only here, so if the layout moves later, tweens still
        // return to these values.
        m_posPresent = m_present.anchoredPosition3D;

        m_btmMenu = transform.Find("PanelBtm") as RectTransform;
        m_posBtmMenu = m_btmMenu.anchoredPosition3D;

        m_selectMode = transform.Find("SelectMode").GetComponent<SelectModeUI>();
    }
    public void Reset()
    {
        // With a bottom menu 120 high resting at y 0, it jumps to y -120, just below its rest, and
        // rises back to 0 over duration seconds. The present panel starts at an x equal to its
        // width and slides to its resting x.
        m_btmMenu.anchoredPosition3D = new Vector3(m_posBtmMenu.x, -m_btmMenu.sizeDelta.y, m_posBtmMenu.z);
        m_btmMenu.DOAnchorPos3D(m_posBtmMenu, duration);

        m_present.anchoredPosition3D = new Vector3(m_present.sizeDelta.x, m_posPresent.y, m_posPresent.z);
        m_present.DOAnchorPos3D(m_posPresent, duration);
    }
    public void Play(TweenCallback action = null)
    {
        m_selectMode.PlayExitAnimation(null);
        m_present.DOAnchorPos3D(new Vector3(-m_present.sizeDelta.x, m_posPresent.y, m_posPresent.z), duration);
        // The callback is attached only to the bottom menu tween. Both tweens share duration, so
        // it fires when both slides end.
        if (action != null)
            m_btmMenu.DOAnchorPos3D(new Vector3(m_posBtmMenu.x, -m_btmMenu.sizeDelta.y, m_posBtmMenu.z), duration).OnComplete(action);
        else
            m_btmMenu.DOAnchorPos3D(new Vector3(m_posBtmMenu.x, -m_btmMenu.sizeDelta.y, m_posBtmMenu.z), duration);
    }


    public void PlayWeaponAnim()
    {
        m_selectMode.PlayExitAnimation(null);
    }
    public void ResetWeaponAnim()
    {
        m_selectMode.PlayEnterAnimation();
    }
    public void PlayButtomAnim(TweenCallback action = null)
    {
        m_present.DOAnchorPos3D(new Vector3(-m_present.sizeDelta.x, m_posPresent.y, m_posPresent.z), duration);
        
        if (action != null)
            m_btmMenu.DOAnchorPos3D(new Vector3(m_posBtmMenu.x, -m_btmMenu.sizeDelta.y, m_posBtmMenu.z), duration).OnComplete(action);
        else
            m_btmMenu.DOAnchorPos3D(new Vector3(m_posBtmMenu.x, -m_btmMenu.sizeDelta.y, m_posBtmMenu.z), duration);
    }
    public void RestButtomAnim()
    {
        m_present.anchoredPosition3D = new Vector3(m_present.sizeDelta.x, m_posPresent.y, m_posPresent.z);
        m_present.DOAnchorPos3D(m_posPresent, duration);
        m_btmMenu.anchoredPosition3D = new Vector3(m_posBtmMenu.x, -m_btmMenu.sizeDelta.y, m_posBtmMenu.z);
        m_btmMenu.DOAnchorPos3D(m_posBtmMenu, duration);
    }
}
