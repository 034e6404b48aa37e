/// <summary>
/// Weapon part table, id = weaponId*100 + partNo*10 + level: wpn_combat_add.
/// </summary>
public class wpn_parts : CSVReader
{
    private static wpn_parts m_instance;

    private wpn_parts() : base("wpn_parts")
    {
    }

    public static wpn_parts Instance()
    {
        if (m_instance == null)
        {
            m_instance = new wpn_parts();
        }
        return m_instance;
    }
}
