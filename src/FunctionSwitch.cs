/// <summary>
/// Build settings. VERSION comes from the config table so it has one source.
/// </summary>
public static class FunctionSwitch
{
    public static CSVReader GAME_CONFIG = Sample.Instance();
    public static string VERSION = GAME_CONFIG.get(0, "gameversion");
    public static string BUGLYID = "900021773";
    public static string PLATFORM = "android";
    public static string CHANNEL = "xlcw";
    /// <summary>Not 0: payments go through the SDK.</summary>
    public static int SDK = 1;
    public static string AUDIOMGR = "AudioMgr";
    public static bool m_isDebug = false;
}
