/*
 * Decides which bag items can be used and carries out their use. Random packages are opened in the
 * data layer, and selectable packages open the SELECTED_PACKAGE window with the item id.
 */
using cfg;
using GameBase;
using GameScripts.Enum;

namespace GameScripts.GameFunc
{
    public class BagFunc
    {

        /// <summary>
        /// Only the two package subtypes count as usable; every other subtype returns false.
        /// </summary>
        public static bool IsEnableUse(ITEM_TYPE_SUB type)
        {
            if (type == ITEM_TYPE_SUB.RandomPackage ||
                type == ITEM_TYPE_SUB.SelectablePackage)
            {
                return true;
            }
            return false;
        }

        public static void UseItem(int type, int itemId)
        {
            // Only items of the Noraml main type are handled. The config's ItemType holds the
            // subtype, so other subtypes and other main types do nothing.
            if (type == (int)ITEM_TYPE.Noraml)
            {
                Item item = Locator.ConfigManager.GetItem(type, itemId);
                if (item.ItemType == (int)ITEM_TYPE_SUB.RandomPackage)
                {
                    Locator.DataManager.UseRandomPackage(itemId);
                }
                else if (item.ItemType == (int)ITEM_TYPE_SUB.SelectablePackage)
                {
                    Locator.UIManager.OpenWindow(global::UI.WINDOWSIGN.SELECTED_PACKAGE,
                        new System.Collections.Generic.List<object>() { itemId });
                }
            }
        }

    }
}
