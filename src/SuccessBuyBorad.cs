/*
 * Purchase-success panel that advances the guide: opening it starts guide step 40, and closing it
 * finishes step 33 and starts step 41.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuccessBuyBorad : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        m_anim = transform.Find("PanelBg").GetComponent<Animation>();
        // When the game is paused at time scale zero, the panel animation is turned off.
        if (Time.timeScale == 0.0f)
            m_anim.enabled = false;
    }

    void Start()
    {
        vp_GlobalEvent<int>.Send("GUIDE_START", 40);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void RemoveSelf()
    {
        DestroyImmediate(transform.parent.gameObject);
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 33);
        vp_GlobalEvent<int>.Send("GUIDE_START", 41);

        AudioMusicManager.PlayEffectByID("UI_button");
    }

    Animation m_anim;
}
