/// <summary>
/// Weapon table, one row per weapon id: wpn_name, wpn_config (icon texture path), wpn_combat, highest_star (at most 6), wpn_model (model under Resources/items/), upgrade_gold, max_level.
/// </summary>
public class wpnConfig : CSVReader
{
    private static wpnConfig m_instance;

    private wpnConfig() : base("wpnConfig")
    {
    }

    public static wpnConfig Instance()
    {
        if (m_instance == null)
        {
            m_instance = new wpnConfig();
        }
        return m_instance;
    }
}
