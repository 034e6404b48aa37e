/// <summary>
/// Three award states: unfinished, finished but unclaimed, and claimed.
/// </summary>
public enum EN_AWARDSTATE
{
    e_UnComplete,
    e_Complete,
    e_GetAward
}
