/*
 * Keeps one cached music source and one cached effect source, created on demand on the AudioMgr
 * object, plus a mute flag for each that the MUSIC and EFFECT events set. PlayEffectByID picks the
 * source by the id's prefix, applies the matching flag and loads the clip on each call. ClearPool
 * drops both sources, so the next play adds fresh ones.
 */
using UnityEngine;

/// <summary>
/// Plays clips from Resources/audio: ids starting "BG_" are looping music, the rest effects. Without
/// a given source it uses its own music and effect sources on the audio manager object.
/// </summary>
public static class AudioMusicManager
{
    private static bool m_musicMute;
    private static bool m_effectMute;
    private static AudioSource m_music;
    private static AudioSource m_effect;

    static AudioMusicManager()
    {
        vp_GlobalEvent<bool>.Register(EventName.MUSIC, OnMusic);
        vp_GlobalEvent<bool>.Register(EventName.EFFECT, OnEffect);
    }

    public static void PlayEffectByID(string id, AudioSource source = null)
    {
        bool isMusic = id.StartsWith("BG_");
        if (source == null)
        {
            source = isMusic ? m_music : m_effect;
        }
        // Unity's bool test is false for null and for a destroyed source, so either case makes a
        // new source here that becomes the cached one, even when a caller passed in a destroyed
        // source.
        if (!source)
        {
            GameObject mgr = GameObject.Find(FunctionSwitch.AUDIOMGR);
            if (mgr == null)
            {
                // Without an AudioMgr object, nothing plays and nothing is cached.
                return;
            }
            source = mgr.AddComponent<AudioSource>();
            if (isMusic)
            {
                m_music = source;
            }
            else
            {
                m_effect = source;
            }
        }
        AudioClip clip = Resources.Load<AudioClip>("audio/" + id);
        // The flag is applied on every play, so a source created after a mute event still follows
        // it.
        source.mute = isMusic ? m_musicMute : m_effectMute;
        if (isMusic)
        {
            source.clip = clip;
            source.loop = true;
            source.Play();
        }
        else
        {
            source.PlayOneShot(clip);
        }
    }

    public static void ClearPool()
    {
        if (m_music)
        {
            Object.Destroy(m_music);
        }
        if (m_effect)
        {
            Object.Destroy(m_effect);
        }
        m_music = null;
        m_effect = null;
    }

    private static void OnMusic(bool mute)
    {
        m_musicMute = mute;
        if (m_music)
        {
            m_music.mute = mute;
        }
    }

    private static void OnEffect(bool mute)
    {
        m_effectMute = mute;
        if (m_effect)
        {
            m_effect.mute = mute;
        }
    }
}
