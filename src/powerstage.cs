/// <summary>
/// Ranking power stages: point = score to reach, awards = "objectType:objectId:num" triples split by ';'.
/// </summary>
public class powerstage : CSVReader
{
    private static powerstage m_instance;

    private powerstage() : base("powerstage")
    {
    }

    public static powerstage Instance()
    {
        if (m_instance == null)
        {
            m_instance = new powerstage();
        }
        return m_instance;
    }
}
