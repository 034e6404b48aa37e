/// <summary>
/// Enemy table: enemy_points is the score of a kill.
/// </summary>
public class enemy : CSVReader
{
    private static enemy m_instance;

    private enemy() : base("enemy")
    {
    }

    public static enemy Instance()
    {
        if (m_instance == null)
        {
            m_instance = new enemy();
        }
        return m_instance;
    }
}
