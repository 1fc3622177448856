/*
 * Item classification enums: top-level type, value item ids, sub-type, and quality tiers numbered
 * 1 to 7.
 */
namespace GameScripts.Enum
{
    /// <summary>
    /// 道具类型
    /// </summary>
    public enum ITEM_TYPE
    {
        Noraml = 1,
        Equip = 2,
        TreasureCollection = 3,
    }

    /// <summary>
    /// 虚拟道具类型 虚拟道具走人物属性Attribute_Type
    /// </summary>
    public enum VALUE_ITEM_TYPE
    {
        /// <summary>
        /// Value item ids start at 1000, clear of the small numbers used by the other enums here.
        /// </summary>
        Coin = 1000,
        Diamond = 1001,
        Exp = 1002,
        Energy = 1003,
        CoreTechPoint = 1004,
        TowerTechPoint = 1005,
    }

    /// <summary>
    /// 实体道具类型
    /// </summary>
    public enum ITEM_TYPE_SUB
    {
        Value = 1,
        Item = 2,
        SelectablePackage = 3,
        RandomPackage = 4,
    }

    /// <summary>
    /// 道具品质
    /// </summary>
    public enum ITEM_QUALITY
    {
        COLOR_WHITE = 1,
        COLOR_BLUE = 2,
        COLOR_PURPLE = 3,
        COLOR_GOLDEN = 4,
        COLOR_PINK = 5,
        COLOR_RED = 6,
        COLOR_Orang = 7,
    }
}
