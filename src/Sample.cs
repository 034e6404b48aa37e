/// <summary>
/// Game config table, row 0: Sample (the config JSON as a spreadsheet exports it) and gameversion.
/// </summary>
public class Sample : CSVReader
{
    private static Sample m_instance;

    private Sample() : base("Sample")
    {
    }

    public static Sample Instance()
    {
        if (m_instance == null)
        {
            m_instance = new Sample();
        }
        return m_instance;
    }
}
