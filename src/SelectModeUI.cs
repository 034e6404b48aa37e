using DG.Tweening;
using UnityEngine;

/// <summary>
/// The mode selector; slides out to the right by its width and back to where it started.
/// </summary>
public class SelectModeUI : MonoBehaviour
{
    public float m_duration = 0.33f;
    private RectTransform m_rect;
    private Vector3 m_startPos;

    void Awake()
    {
        m_rect = transform as RectTransform;
        m_startPos = m_rect.anchoredPosition3D;
    }

    public void PlayExitAnimation(TweenCallback cb)
    {
        Tween tween = m_rect.DOAnchorPos3D(new Vector3(m_startPos.x + m_rect.sizeDelta.x, m_startPos.y, m_startPos.z), m_duration);
        if (cb != null)
        {
            tween.OnComplete(cb);
        }
    }

    public void PlayEnterAnimation()
    {
        m_rect.DOAnchorPos3D(m_startPos, m_duration);
    }
}
