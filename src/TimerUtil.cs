using System;
using UnityEngine;

/// <summary>
/// Runs an action once after some game time, on a GameObject of its own that it then destroys.
/// </summary>
public class TimerUtil : MonoBehaviour
{
    private float m_left;
    private Action m_action;

    public static void In(float seconds, Action action)
    {
        TimerUtil timer = new GameObject("TimerUtil").AddComponent<TimerUtil>();
        timer.m_left = seconds;
        timer.m_action = action;
    }

    void Update()
    {
        m_left -= Time.deltaTime;
        if (m_left <= 0f)
        {
            Destroy(gameObject);
            m_action();
        }
    }
}
