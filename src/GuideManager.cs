/// <summary>
/// Decides which guide prompts the menu shows.
/// </summary>
public class GuideManager
{
    private static GuideManager s_instance;

    public static GuideManager Instance()
    {
        if (s_instance == null)
        {
            s_instance = new GuideManager();
        }
        return s_instance;
    }

    /// <summary>The activity notice shows only while some activity is open.</summary>
    public bool isShowActivity()
    {
        return UDActMgr.Instance.m_openActList.Count > 0;
    }
}
