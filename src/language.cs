/// <summary>
/// Text table: word.
/// </summary>
public class language : CSVReader
{
    private static language m_instance;

    private language() : base("language")
    {
    }

    public static language Instance()
    {
        if (m_instance == null)
        {
            m_instance = new language();
        }
        return m_instance;
    }
}
