/// <summary>
/// Game mode, normal or infinite; GlobalData.CurModeType holds it.
/// </summary>
public enum EN_MODETYPE
{
    E_Normal,
    E_Infinite
}
