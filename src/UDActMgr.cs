using System.Collections.Generic;

/// <summary>One task of an activity: claimable once its progress reaches the target, until claimed.</summary>
public class UDActTask
{
    public int m_progress;
    public int m_target;
    public bool m_got;
}

/// <summary>An open activity, as the activity server describes it.</summary>
public class UDActData
{
    public int m_mode;
    public string m_name;
    public List<UDActTask> m_tasks = new List<UDActTask>();
}

/// <summary>
/// The open activities; the list stays empty until the activity server fills it.
/// </summary>
public class UDActMgr
{
    private static UDActMgr m_instance;
    public List<UDActData> m_openActList = new List<UDActData>();

    public static UDActMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UDActMgr();
            }
            return m_instance;
        }
    }

    /// <summary>True when act is of the given mode and has a task ready to claim.</summary>
    public static bool CheckActTask(int mode, UDActData act)
    {
        return act.m_mode == mode && act.m_tasks.Exists(t => !t.m_got && t.m_progress >= t.m_target);
    }
}
