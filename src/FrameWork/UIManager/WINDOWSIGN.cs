/*
 * Window ids and UI layer kinds are given explicit integers, so each member keeps its number if
 * the list is reordered. WINDOWSIGN runs from 0 to 29 with no gaps.
 */
using GameScripts.Enum;

namespace UI
{
    public enum WINDOWSIGN
    {
        MAIN= 0,
        BUILD_TOWER = 1,
        CONFIRM = 2,
        TECH = 3,
        TOWER_OPERATION = 4,
        TOWER_TRANS = 5,
        BATTLE_RESULT = 6,
        BAG = 7,
        ITEM_INFO =8,
        EQUIP_INFO =9,
        ENERGY_PURCHASE = 10,
        BATTLE_STATISTICS = 11,
        DAILY_TASK = 12,
        DAILY_SIGNIN = 13,
        COLLECTION = 14,
        TREASURE_HUNT = 15,
        COMMON_REWARD = 16,
        SELECTED_PACKAGE = 17,
        SHOP = 18,
        EQUIP_REFINE=19,
        TECH_DETAIL = 20,
        TREASURE_COLLECTION_UPGRADE=21,
        ENDLESS=22,
        ENDLESS_SELECT=23,
        ENDLESS_TOWER_BUILD=24,
        ENDLESS_TOWER_INFO=25,
        AD_WATCH_REWARD=26,
        SETTING=27,
        GIFT=28,
        AD_CONFIRM=29
    }

    /// <summary>
    /// Four layer kinds numbered 0 to 3, from BACK_GROUND to OVERLAY.
    /// </summary>
    public enum LAYER_TYPE
    {
        BACK_GROUND = 0,
        NORMAL = 1,
        POP = 2,
        OVERLAY = 3
    }
}
