public class GameDefine
{
    public enum EN_GoodType
    {
        GoodWeapen
    }

    public enum EN_ObjectType
    {
        e_gold = 1,
        e_diamond,
        e_energy,
        e_item
    }

    /// <summary>
    /// One reward; objectNum -1 marks an empty slot.
    /// </summary>
    public struct ObjectInfo
    {
        public EN_ObjectType objectType;
        public int objectId;
        public int objectNum;
    }
}
