/*
 * Debug commands that apply changes straight through Locator.DataManager. They grant an item, an
 * equipment piece at a given level or a treasure collection, raise the player by one level, and
 * set the daily login day. Each method is static and stateless and forwards its arguments with at
 * most light wrapping.
 */
using GameBase;
using GameScripts.Enum;
using cfg;
using System.Collections.Generic;

namespace GameScripts.GM
{
    public class GM
    {
        public static void GainItem(int type, int itemId, int count)
        {
            // GainItemOperation takes a list, so the single grant is wrapped in a one-element
            // list.
            List<TypeItemValue> list = new();
            list.Add(new TypeItemValue(type, itemId, count));
            Locator.DataManager.GainItemOperation(list, true);
        }
        public static void GainEquip(int equipId, int level)
        {
            Locator.DataManager.GainEquipOperation(equipId, level);
        }
        public static void GainCollection(int collectionId, int count)
        {
            Locator.DataManager.GainTreasureCollectionOperation(new TypeItemValue((int)ITEM_TYPE.TreasureCollection, collectionId, count));
        }
        public static void PlayerUpgrade()
        {
            // Reads the current level and requests exactly one more; for example, level 7 requests
            // level 8.
            var curLevel = Locator.DataManager.Level;
            Locator.DataManager.PlayerLevelUpOperation(curLevel + 1);
        }
        public static void SetDayLoginDay(int day)
        {
            Locator.DataManager.GmSetLastDailyLoginIdOperation(day);
        }
    }
}
