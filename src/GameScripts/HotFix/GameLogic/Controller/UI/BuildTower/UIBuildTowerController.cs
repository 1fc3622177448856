/*
 * Drives the window for choosing which tower type to build on one plot. Init, which runs inside
 * the base constructor, takes the plot index from the first argument. Once the prefab loads,
 * Inited wires the buttons, creates one cell widget per enabled tower type under the content root,
 * and fills the limit and material labels. Selection arrives as BuildTowerSelectEvent messages,
 * which move the highlight between cells and record the chosen type. Confirming passes the plot
 * and type to DataManager and closes the window only when that call returns true.
 */
using System.Collections.Generic;
using GameScripts.EventDefines;
using GameScripts.GameFunc;
using UI;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.Events;

namespace UI
{
    public class UIBuildTowerController:UILayerController
    {
        private UIBuildTowerView _view;
        private int _plotIndex;
        /// <summary>
        /// Zero means no tower chosen yet; OnConfirmClick and UpdateSelected both rely on this
        /// value.
        /// </summary>
        private int _towerType;
        /// <summary>
        /// Keyed by tower type so a select event can reach its cell; a repeated type in the enabled
        /// list would overwrite the earlier entry.
        /// </summary>
        private Dictionary<int,UIBuildTowerCellController> _dicCell = new Dictionary<int, UIBuildTowerCellController>();
        
        protected UIBuildTowerController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            // This path is set here because the base constructor calls Init just before LoadPrefab
            // reads it.
            _prefabPath = "UIBuildTowerView";
            // The first argument must be a boxed int, or the cast throws.
            _plotIndex = (int)_arguments[0];
        }
        
        public static UIBuildTowerController CreateWindow(List<object> arguments)
        {
            return new UIBuildTowerController(arguments);
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIBuildTowerView>();
            _view.InitView();
            _view.MaskBtn.SetClick(CloseSelf);
            _view.CloseBtn.SetClick(CloseSelf);
            _view.ConfirmBtn.SetClick(OnConfirmClick);
            
            foreach(var type in TowerFunc.GetEnableTowerList())
            {
                var args = new List<object>();
                args.Add(type);
                // Each cell gets its tower type as its only argument.
                var widget = new UIBuildTowerCellController(args);
                // Registering the cell as a widget means this window's Dispose also disposes it.
                AddWidget(widget);
                // Setting Root parents the cell now if its view is loaded; otherwise its own
                // OnPrefabLoaded applies it later.
                widget.Root = _view.ContentRoot;
                _dicCell[type] = widget;
            }
            UpdateLimit();
            UpdateItem();
        }

        private void UpdateLimit()
        {
            var dataTowerList = GameBase.Locator.DataManager.TowerSaveDataList;
            var count = dataTowerList.Count;
            var maxCount = CoreFunc.GetMaxTowerCount();
            // Remaining is the maximum minus the saved towers, e.g. 3 saved of a maximum of 5
            // shows (2/5).
            _view.LimitLabel.text = $"剩余可建造数量：({maxCount-count}/{maxCount})";
        }

        private void UpdateItem()
        {
            const int itemId = GameScripts.CodeConfig.BuildMaterialItemId;
            var value = GameBase.Locator.DataManager.GetItemValueCount(itemId);
            var cfg = GameBase.Locator.ConfigManager.GetItem((int)GameScripts.Enum.ITEM_TYPE.Noraml,itemId);
            _view.ItemLabel.text = $"当前拥有：{value} {cfg.Name}";
        }
        
        
        private void OnConfirmClick()
        {
            if (_towerType == 0)
            {
                GameBase.Locator.NoticeManager.OnNotice("请选择一个塔");
                return;
            }
            // A false result keeps the window open so the player can retry.
            if (GameBase.Locator.DataManager.BuildTowerOperation(_plotIndex,_towerType))
            {
                CloseSelf();
            }
        }

        protected override void AddListeners()
        {
            // OnPrefabLoaded calls AddListeners after Inited, so _dicCell is filled before any
            // select event is handled.
            _eventGroup.AddListener<GameEventDefine.BuildTowerSelectEvent>(OnHandleEventMessage);
        }
        
        private void OnHandleEventMessage(IEventMessage message)
        {
            if (message is GameEventDefine.BuildTowerSelectEvent msg)
            {
                UpdateSelected(msg.TowerType);
            }
        }

        private void UpdateSelected(int towerType)
        {
            if (_towerType != 0)
            {
                _dicCell[_towerType].SetSelected(false);
            }

            _towerType = towerType;
            // The type must be one created in Inited, since the dictionary indexer throws for a
            // missing key.
            _dicCell[_towerType].SetSelected(true);
        }
    }
}
