/*
 * Builds the bag's scrolling list of item or equipment widgets for the current tab, and rebuilds
 * it from the data manager whenever the tab, tower type, inventory or composite selection changes.
 * SetItemType stores the tab and tower type, then calls UpdateItemList. The event handler updates
 * the tower type or the composite selection set and then rebuilds the same way. The Item tab shows
 * stocked non-value items, the Equip tab shows unequipped equipment the current tower may use, and
 * the Composite tab shows unequipped, unselected equipment matching the selection's id, ordered by
 * SortedEquipSaveDataList.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.Enum;
using GameScripts.EventDefines;
using GameScripts.GameData;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UniFramework.Event;

namespace GameScripts.UI.UIBag
{
    public class UIBagItemListController : UIWidgetController
    {
        private int _towerType;
        private UIBagItemListView _view;

        private UIBagController.BagTab _bagTab;
        /// <summary>
        /// Guids of the equipment picked for composition. Each EquipCompositeSelectedEquipEvent
        /// replaces the whole set. The set hides those pieces from the Composite list and fixes
        /// which equipment id may still be added.
        /// </summary>
        private readonly HashSet<string> _compositeEquipGuidSet = new();

        public UIBagItemListController(GameObject go, List<object> arguments) : base(go, arguments)
        {
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIBagItemListView>();
        }

        /// <summary>
        /// Called by the owning bag: stores the tab and tower type, then rebuilds the list at once,
        /// so the tab switch shows straight away.
        /// </summary>
        public void SetItemType(UIBagController.BagTab bagTab, int towerType)
        {
            _bagTab = bagTab;
            _towerType = towerType;
            UpdateItemList();
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<GameEventDefine.ItemUpdateEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.EquipTowerMapUpdateEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.EquipCompositeSelectedEquipEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.BagTowerTypeUpdateEvent>(OnHandleEventMessage);
        }

        /// <summary>
        /// BagTowerTypeUpdateEvent comes from UIBagTowerInfoPanelController.SetTowerInfo whenever
        /// the shown tower changes, so the Equip tab follows the tower on the panel.
        /// </summary>
        private void OnHandleEventMessage(IEventMessage message)
        {
            switch (message)
            {
                case GameEventDefine.EquipTowerMapUpdateEvent _:
                case GameEventDefine.ItemUpdateEvent _:
                    UpdateItemList();
                    break;
                case GameEventDefine.BagTowerTypeUpdateEvent evt:
                    _towerType = evt.TowerType;
                    UpdateItemList();
                    break;
                case GameEventDefine.EquipCompositeSelectedEquipEvent evt:
                    // The set is cleared before copying, so it mirrors the event's list exactly.
                    // An empty list clears the selection, which makes GetCompositeEquipId return 0
                    // and removes the id filter.
                    _compositeEquipGuidSet.Clear();
                    foreach (var guid in evt.EquipGuidList)
                    {
                        _compositeEquipGuidSet.Add(guid);
                    }

                    UpdateItemList();

                    break;
            }
        }

        /// <summary>
        /// Returns the config id of a selected piece, or 0 when nothing is selected. The loop
        /// leaves guid holding the last element the set enumerates. UpdateItemList uses the result
        /// to restrict the Composite list to that one id.
        /// </summary>
        private int GetCompositeEquipId()
        {
            if (_compositeEquipGuidSet.Count <= 0)
            {
                return 0;
            }

            string guid = "";
            foreach (var g in _compositeEquipGuidSet)
            {
                guid = g;
            }

            var saveData = Locator.DataManager.GetEquipSaveData(guid);
            return saveData.Value.Id;
        }

        private void UpdateItemList()
        {
            // Every rebuild first drops all widgets added earlier, so each call starts from an
            // empty list; without this, widgets would pile up on every event.
            RemoveAllWidget();
            if (_bagTab == UIBagController.BagTab.Item)
            {
                foreach (var item in Locator.DataManager.ValueItemDic)
                {
                    var itemCfg = Locator.ConfigManager.GetItem((int)ITEM_TYPE.Noraml, (int) item.Key);
                    // Items of the Value subtype are never listed in the bag.
                    if (itemCfg.ItemType == (int)ITEM_TYPE_SUB.Value)
                    {
                        continue;
                    }

                    // Entries with a zero or negative count stay in the dictionary but are not
                    // shown.
                    if (item.Value <= 0)
                    {
                        continue;
                    }

                    // Copied into locals so the click lambda captures this entry's id rather than
                    // the loop variable.
                    int itemId = (int) item.Key;
                    int num = item.Value;
                    var controller = new UIItem.UIItemController(new List<object>()
                    {
                        (int)ITEM_TYPE.Noraml, itemId, num
                    });
                    controller.Root = _view.ContentRoot;
                    controller.SetItemClick(() =>
                    {
                        Locator.UIManager.ViewItem((int)ITEM_TYPE.Noraml, itemId, true);
                    });
                    AddWidget(controller);
                }
            }

            if (_bagTab == UIBagController.BagTab.Equip)
            {
                foreach (var data in SortedEquipSaveDataList())
                {
                    // Equipment already on a tower is left out of both the Equip and Composite
                    // tabs.
                    if (Locator.DataManager.GetIsEquipEquipped(data.Guid))
                    {
                        continue;
                    }

                    var equipConfig = Locator.ConfigManager.GetEquip(data.Id);
                    // A TowerLimit of 0 means any tower may use the piece. For example, TowerLimit
                    // 3 is hidden while _towerType is 2 and shown when it is 3.
                    if (equipConfig.TowerLimit != 0 && equipConfig.TowerLimit != _towerType)
                    {
                        continue;
                    }

                    var controller = new UIEquip.UIEquipController(new List<object>()
                    {
                        data.Guid,
                        data.Level
                    });
                    controller.Root = _view.ContentRoot;

                    AddWidget(controller);
                }
            }

            if (_bagTab == UIBagController.BagTab.Composite)
            {
                var list = SortedEquipSaveDataList();
                int compositeId = GetCompositeEquipId();
                foreach (var data in list)
                {
                    if (Locator.DataManager.GetIsEquipEquipped(data.Guid))
                    {
                        continue;
                    }

                    // Already-selected pieces are hidden, so the same guid cannot be put on twice.
                    if (_compositeEquipGuidSet.Contains(data.Guid))
                    {
                        continue;
                    }

                    // For example, with compositeId 0 every piece passes; with compositeId 1001
                    // only pieces whose Id is 1001 stay, so the selection holds one equipment id.
                    if (data.Id != compositeId && compositeId != 0)
                    {
                        continue;
                    }

                    var controller = new UIEquip.UIEquipController(new List<object>()
                    {
                        data.Guid,
                        data.Level
                    });
                    controller.Root = _view.ContentRoot;
                    // Clicking only sends EquipCompositePutOnEvent with this guid. The list
                    // changes when a later EquipCompositeSelectedEquipEvent rebuilds it.
                    controller.SetOnClick(() =>
                    {
                        GameEventDefine.EquipCompositePutOnEvent.SendEventMessage(data.Guid);
                    });

                    AddWidget(controller);
                }
            }
        }

        /// <summary>
        /// Sorts the list returned by EquipSaveDataList in place and returns that same reference.
        /// The order is quality high to low, then level high to low, then Id low to high. For
        /// example, quality 5 comes before quality 4, at equal quality level 10 comes before level
        /// 3, and a full tie puts Id 1001 before 1002.
        /// </summary>
        private List<EquipSaveData> SortedEquipSaveDataList()
        {
            var list = Locator.DataManager.EquipSaveDataList;
            list.Sort((a, b) =>
            {
                var configA = Locator.ConfigManager.GetEquip(a.Id);
                var configB = Locator.ConfigManager.GetEquip(b.Id);
                if (configA.Quality != configB.Quality)
                {
                    return configB.Quality - configA.Quality;
                }

                if (a.Level != b.Level)
                {
                    return b.Level - a.Level;
                }

                return a.Id - b.Id;
            });
            return list;
        }
    }
}
