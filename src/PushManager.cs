using System;
using SimpleJSON;

/// <summary>
/// Push points of the game config: "push": { point: { "value": ..., "pop": EN_PopType name } }.
/// </summary>
public class PushManager
{
    public static readonly PushManager Instance = new PushManager();
    private JSONNode m_push;

    public void GetConfig(JSONNode config)
    {
        m_push = config["push"];
    }

    /// <summary>
    /// Opens the point's popup when its config value equals value; with flag false a config value of
    /// "all" matches any value too.
    /// </summary>
    public void PushPoint(string point, string value, bool flag = false)
    {
        JSONNode node = m_push == null ? null : m_push[point];
        if (node == null || (node["value"].Value != value && (flag || node["value"].Value != "all")))
        {
            return;
        }
        PopUiManager.GetInstance().ShowPopUI((PopUiManager.EN_PopType)Enum.Parse(typeof(PopUiManager.EN_PopType), node["pop"].Value), true);
    }
}
