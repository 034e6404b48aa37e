using UnityEngine;

/// <summary>
/// Reward icons and their boards, loaded from Resources/icon/ (item_&lt;id&gt;, board_&lt;type&gt;).
/// </summary>
public class IconManager
{
    public static IconManager Instance { get; } = new IconManager();

    public Sprite GetSpriteOfItemByItemId(int id)
    {
        return Resources.Load<Sprite>("icon/item_" + id);
    }

    /// <summary>
    /// The board depends on the object type only; every id of a type shares it.
    /// </summary>
    public Sprite GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType type, int id)
    {
        return Resources.Load<Sprite>("icon/board_" + (int)type);
    }
}
