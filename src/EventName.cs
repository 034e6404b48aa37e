/// <summary>
/// Event names of vp_GlobalEvent / vp_TargetEvent.
/// </summary>
public static class EventName
{
    public const string ENEMYDEAD_SHOW2 = "ENEMYDEAD_SHOW2";
    public const string SETSCORE = "SETSCORE";
    public const string SCORE_SHOW = "SCORE_SHOW";
    /// <summary>
    /// Sent with 0 when MainFunc opens a sub-menu and with 1 when it goes back.
    /// </summary>
    public const string CHANGEBUTTONTOBACK = "CHANGEBUTTONTOBACK";
    /// <summary>
    /// MainFunc sends this to the main menu when back is pressed and no sub-menu is open.
    /// </summary>
    public const string MAINMENUBACKFROMMAIN = "MAINMENUBACKFROMMAIN";
    /// <summary>
    /// MainFunc sends this to the current sub-menu's transform; EquipManager listens on its parent.
    /// </summary>
    public const string MAINMENUBACK = "MAINMENUBACK";
    public const string PLAYERDATACHANGE = "PLAYERDATACHANGE";
    public const string WEAPONEQUIPCHANGE = "WEAPONEQUIPCHANGE";
    public const string MISSIONRECEIVEAWARD = "MISSIONRECEIVEAWARD";
    public const string GETNETTIMERESULT = "GETNETTIMERESULT";
    public const string BUYSTATE = "BUYSTATE";
    public const string RESURGENCE = "RESURGENCE";
    public const string ENDLESS_BOARD = "ENDLESS_BOARD";
    public const string POPFAILBOARD = "POPFAILBOARD";
    public const string GOTOEQUIPUIMODEL = "GOTOEQUIPUIMODEL";
    public const string EXITEQUIPMODEL = "EXITEQUIPMODEL";
    public const string WEAPONUIREFRESH = "WEAPONUIREFRESH";
    /// <summary>
    /// Carries a bool mute flag, which AudioMusicManager stores.
    /// </summary>
    public const string MUSIC = "MUSIC";
    public const string EFFECT = "EFFECT";
}
