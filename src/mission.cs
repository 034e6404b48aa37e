/// <summary>
/// Task table: type (1 daily, 2 main-line), describe, condition (an EN_missionConditionId name), max,
/// award1..award3 as "objectType:objectId:num" or -1 for an empty slot.
/// </summary>
public class mission : CSVReader
{
    private static mission m_instance;

    private mission() : base("mission")
    {
    }

    public static mission Instance()
    {
        if (m_instance == null)
        {
            m_instance = new mission();
        }
        return m_instance;
    }
}
