/*
 * Contract for a selection handler: check whether an item id is selected, update selection from a
 * list, and handle confirm clicks.
 */
using System.Collections.Generic;
using cfg;
using UnityEngine;

namespace GameScripts.UI.UITreasureBondUpgrade
{
    public interface ITreasureBondItemUpdate
    {
        bool CheckItemSelected(int itemId);
        void UpdateItemSelected(List<TypeItemValue> typeItemValueList);
        void OnConfirmClick();
    }
}
