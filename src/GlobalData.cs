/// <summary>
/// State shared across scenes.
/// </summary>
public static class GlobalData
{
    /// <summary>
    /// The example prints this after the title's StartGame, next to Application.loadedLevelRequest.
    /// </summary>
    public static string m_nextScene;
    public static string m_curScene;
    public static bool m_exitToEquip;
    public static bool m_exitToWeapon;
    public static bool m_exitToShop;
    public static bool m_firstLogin = true;
    /// <summary>
    /// The example prints it as "new" or "saved" after the title has run.
    /// </summary>
    public static bool m_isNewPlayer;
    public static bool m_isExitFormBattle;
    public static int m_totalBattleFaile;
    public static int levelNum;
    public static EN_MODETYPE CurModeType;
}
