/*
 * Popup for levelling a treasure bond, built from a panel widget and a grid of collectible icons.
 * ResetData runs UpdateInfo, UpdatePanel and UpdateItemList in that order. UpdateInfo decides
 * whether the saved experience already meets the level requirement, and UpdatePanel reads that
 * flag to mount the upgrade panel or the experience panel. Icon clicks toggle entries in a
 * selection map keyed by icon position. UpdateSelectedItem pushes the whole selection to the
 * mounted panel through ITreasureBondItemUpdate. A TreasureCollectionUpgradeEvent either closes
 * the window at max level or rebuilds everything.
 */
using System.Collections.Generic;
using cfg;
using GameBase;
using GameScripts.EventDefines;
using GameScripts.GameData;
using GameScripts.GameFunc;
using GameScripts.UI.UICollection;
using GameScripts.UI.UIItem;
using UI;
using UnityEngine.Events;
using UniFramework.Event;

namespace GameScripts.UI.UITreasureBondUpgrade
{
    public class UITreasureBondUpgradeController : UIPopController
    {
        private UITreasureBondUpgradeView _view;
        private int _bondId;

        /// <summary>
        /// True when saved experience meets the current level's requirement; decides which panel
        /// UpdatePanel mounts and which text GetDesString returns.
        /// </summary>
        private bool _isEnableUpgrade = false;
        /// <summary>
        /// Same object as _panelControllerInterface, kept as a widget so UpdatePanel can remove it
        /// before mounting a new one.
        /// </summary>
        private UIWidgetController _panelController;
        private ITreasureBondItemUpdate _panelControllerInterface;

        private List<UIItemController> _itemControllerList = new List<UIItemController>();
        /// <summary>
        /// Keyed by the icon's position in _itemControllerList, not by item id, so each copy of a
        /// collectible is selected separately; a missing key counts as unselected.
        /// </summary>
        private Dictionary<int, bool> _isSelectedDic= new Dictionary<int, bool>();
        
        /// <summary>
        /// Construction goes through CreateWindow; the first argument must be a boxed int bond id.
        /// </summary>
        protected UITreasureBondUpgradeController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();

            _prefabPath = "UITreasureBondUpgradeView";
        }

        public static UITreasureBondUpgradeController CreateWindow(List<object> arguments)
        {
            return new UITreasureBondUpgradeController(arguments);
        }

        protected override void Inited()
        {
            base.Inited();

            _view = _viewObj.GetComponent<UITreasureBondUpgradeView>();

            _bondId = (int)_arguments[0];

            _view.ConfirmBtn.SetString("确认");
            _view.ConfirmBtn.SetClick(OnUseClick);

            SetTitle("羁绊升级");

            ResetData();
        }

        private void UpdateInfo()
        {
            TreasureBondSaveData treasureBondSaveData = Locator.DataManager.GetTreasureBondSaveData(_bondId);
            
            // A BondId of 0 in the save data ends the refresh early, leaving _isEnableUpgrade and
            // the labels as they were.
            if (treasureBondSaveData.BondId== 0)
            {
                return;
            }
            
            var cfgTreasureBond = Locator.ConfigManager.GetTreasureBond(_bondId, treasureBondSaveData.Level);
            _isEnableUpgrade = treasureBondSaveData.Exp >= cfgTreasureBond.Exp;
            
            _view.NameLabel.text = cfgTreasureBond.Name;
            _view.DesLabel.text = GetDesString();
        }

        private void UpdatePanel()
        {
            // The old panel is removed first so only one panel sits under PanelRoot; the new one
            // starts with no selection.
            if (_panelController != null)
            {
                RemoveWidget(_panelController);
            }

            if (_isEnableUpgrade)
            {
                List<object> args = new List<object>();
                args.Add(_bondId);
                var panelController = new UITreasureBondUpgradePanelController(args);
                panelController.Root = _view.PanelRoot;
                _panelController = panelController;
                _panelControllerInterface = panelController;
                AddWidget(panelController);
            }
            else
            {
                List<object> args = new List<object>();
                args.Add(_bondId);
                var panelController = new UITreasureBondExpPanelController(args);
                panelController.Root = _view.PanelRoot;
                
                _panelController = panelController;
                _panelControllerInterface = panelController;
                AddWidget(panelController);
            }
        }

        private string GetDesString()
        {
            if (_isEnableUpgrade)
            {
                return "请使用对应品质的收藏品来升级羁绊";
            }
            else
            {
                return "请消耗多余的收藏品来提升羁绊经验"; 
            }
        }
        
        private void UpdateItemList()
        {
            // Old icons are removed before rebuilding, so repeated calls never stack duplicates.
            foreach (var controller in _itemControllerList)
            {
                RemoveWidget(controller);
            }
            _itemControllerList.Clear();
            
            var originList = Locator.DataManager.GetTreasureCollectionItemDataList();
            List<TypeItemValue> itemDataList = new List<TypeItemValue>();

            foreach (var typeItemValue in originList)
            {
                // A stack is split into one icon per copy with count 1, e.g. a stack of 3 becomes
                // three icons that can be picked one by one.
                for (int i = 0; i < typeItemValue.Count; i++)
                {
                    itemDataList.Add(new TypeItemValue(typeItemValue.Type, typeItemValue.ItemId, 1));
                }
            }

            // Orders icons by ascending collection quality. List.Sort is unstable, so copies of
            // equal quality may swap places between rebuilds.
            itemDataList.Sort((a, b) =>
            {
                var cfgCollectionA = Locator.ConfigManager.GetTreasureCollection(a.ItemId);
                var cfgCollectionB = Locator.ConfigManager.GetTreasureCollection(b.ItemId);

                return cfgCollectionA.Quality.CompareTo(cfgCollectionB.Quality);
            });
            
            for (int i = 0; i < itemDataList.Count; i++)
            {
                TypeItemValue typeItemValue = itemDataList[i];
                var itemIcon = new UIItemController(new List<object>(){typeItemValue.Type, typeItemValue.ItemId, typeItemValue.Count});
                AddWidget(itemIcon);
                
                itemIcon.Root = _view.ItemRoot;

                // The loop variable is copied so each click closure keeps its own position.
                int index = i;
                itemIcon.SetItemClick(() => { OnItemClick(index, itemIcon); });
                
                _itemControllerList.Add(itemIcon);
            }
        }

        private bool GetIndexIsSelected(int index)
        {
            return _isSelectedDic.ContainsKey(index) && _isSelectedDic[index];
        }
        
        private void OnItemClick(int index, UIItemController item)
        {
            // Only a new selection is checked with the panel; clicking a selected icon always
            // deselects it.
            if (!GetIndexIsSelected(index) && !_panelControllerInterface.CheckItemSelected(item.ItemId))
            {
                return;
            }
            
            // The first click on a position adds it as selected; later clicks flip the stored
            // value.
            if (_isSelectedDic.ContainsKey(index))
            {
                _isSelectedDic[index] = !_isSelectedDic[index];
            }
            else
            {
                _isSelectedDic.Add(index, true);
            }
            
            UpdateSelectedItem();
        }

        private void UpdateSelectedItem()
        {
            // The list is rebuilt from every icon on each click, so the panel always gets the full
            // current selection, one TreasureCollection entry of count 1 per selected icon.
            List<TypeItemValue> itemList = new List<TypeItemValue>();
            
            for (int i = 0; i < _itemControllerList.Count; i++)
            {
                bool isIndexSelected = _isSelectedDic.ContainsKey(i) && _isSelectedDic[i];
                _itemControllerList[i].SetSelected(isIndexSelected);

                if (isIndexSelected)
                {
                    itemList.Add(new TypeItemValue((int)GameScripts.Enum.ITEM_TYPE.TreasureCollection, _itemControllerList[i].ItemId, 1));
                }
            }
            
            _panelControllerInterface.UpdateItemSelected(itemList);
        }

        private void OnUseClick()
        {
            _panelControllerInterface.OnConfirmClick();
        }

        private void ResetData()
        {
            // Selection is cleared first because its keys are positions in the icon list that
            // UpdateItemList is about to replace.
            _isSelectedDic.Clear();
            
            // Must run before UpdatePanel, which reads the _isEnableUpgrade flag set here.
            UpdateInfo();
            UpdatePanel();
            UpdateItemList();
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<GameEventDefine.TreasureCollectionUpgradeEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(IEventMessage message)
        {
            if (message is GameEventDefine.TreasureCollectionUpgradeEvent)
            {
                // At max level there is nothing left to upgrade, so the window closes instead of
                // refreshing.
                if (CollectionFunc.GetIsTreasureBondMaxLevel(_bondId))
                {
                    CloseSelf();
                    return;
                }
                ResetData();
            }
        }
    }
}
