/// <summary>
/// Decides which guide prompts the menu shows.
/// </summary>
public class GuideManager
{
    private static GuideManager m_instance;

    public static GuideManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new GuideManager();
        }
        return m_instance;
    }

    /// <summary>The activity notice shows only while some activity is open.</summary>
    public bool isShowActivity()
    {
        return UDActMgr.Instance.m_openActList.Count > 0;
    }
}
