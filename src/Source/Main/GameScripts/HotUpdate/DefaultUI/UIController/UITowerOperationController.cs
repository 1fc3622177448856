/*
 * Runs the tower operation panel for the tower on one plot, whose index arrives as the first
 * window argument. Each refresh reads the tower's guid, type and level from the data manager,
 * takes live stats from the battlefield agent, rebuilds the upgrade cost widgets from the next
 * level's config, and updates one row per skill level. Upgrade sends the guid to the data manager,
 * and the upgrade-end event triggers the refresh. Move and remove open other windows with the guid
 * and close this one.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts;
using GameScripts.DataModel;
using GameScripts.EventDefines;
using GameScripts.UI.UICommon;
using UnityEngine;
using UnityEngine.Events;
using Cfg = cfg;

namespace UI
{
    public class UITowerOperationController : UILayerController
    {
        private UITowerOperationView _view;
        /// <summary>
        /// Set by UpdateTowerData; the stat lookup and every button handler read it, so tower data
        /// must load before anything uses it.
        /// </summary>
        private string _towerGuid;
        private int _towerType;
        private int _towerLv;
        private int _plotIndex;
        /// <summary>
        /// Skill rows are kept between refreshes and reused by position; the list is created on the
        /// first UpdateEntry.
        /// </summary>
        private List<UITowerOperationEntryController> _entryList;
        /// <summary>
        /// Cost widgets are removed and rebuilt on each refresh, since the cost belongs to the next
        /// level.
        /// </summary>
        private List<UIWidgetController> _costWidgetList = new List<UIWidgetController>();
        protected UITowerOperationController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UITowerOperationView";
        }

        public static UITowerOperationController CreateWindow(List<object> arguments)
        {
            return new UITowerOperationController(arguments);
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UITowerOperationView>();
            _view.InitView();
            _view.MaskBtn.SetClick(CloseSelf);
            _view.UpgradeBtn.SetClick(OnUpgradeBtnClick);
            _view.TransBtn.SetClick(OnTransBtnClick);
            _view.RemoveBtn.SetClick(OnRemoveBtnClick);
            // Must be read before UpdateView, which resolves the tower from this plot; an argument
            // that is not a boxed int throws here.
            _plotIndex = (int)_arguments[0];
            UpdateView();
        }

        /// <summary>
        /// Order matters: UpdateTowerData runs first because the other steps read the guid, type
        /// and level it sets.
        /// </summary>
        private void UpdateView()
        {
            UpdateTowerData();
            UpdateBaseValue();
            UpdateTowerLevelCost();
            UpdateEntry();
        }

        private void UpdateTowerData()
        {
            var towerData = Locator.DataManager.GetTowerDataByPlot(_plotIndex);
            _towerGuid = towerData.Guid;
            _towerType = (int)towerData.TowerType;
            _towerLv = towerData.Level;
        }
        private void UpdateBaseValue()
        {
            var towerAgent = Locator.GameManager.BattleField.GetTowerAgent(_towerGuid);
            _view.SetTower(_towerType);
            _view.SetAttack(towerAgent.BaseDamage);
            _view.SetHp(towerAgent.MaxHp);
            _view.SetRange(towerAgent.AttackRange);
            _view.SetLv(_towerLv);
            _view.SetDamageType(towerAgent.DamageType);
        }

        /// <summary>
        /// Places the panel 230 units to the side of the plot's canvas point, to the left when x is
        /// positive and to the right otherwise; e.g. x=300 puts it at 70.
        /// </summary>
        private void UpdatePanelPosition()
        {
            Vector3 blockPos = GameUtils.GetBlockPosition(CodeConfig.PlotPositions[_plotIndex]);
            Vector3 screenPos = GameUtils.WorldToScreenPoint(Locator.UIManager.BattleUICanvasRect, blockPos);
            if (screenPos.x > 0)
            {
                _view.BgRoot.localPosition = screenPos - new Vector3(230, 0, 0);
            }
            else
            {
                _view.BgRoot.localPosition = screenPos + new Vector3(230, 0, 0);
            }
        }

        private void UpdateTowerLevelCost()
        {
            // Old widgets go first so a refresh does not stack the previous level's costs.
            foreach (var widget in _costWidgetList)
            {
                RemoveWidget(widget);
            }
            _costWidgetList.Clear();
            int nextTowerLv = _towerLv + 1;
            Cfg.Tower towerCfg = Locator.ConfigManager.GetTower(_towerType, nextTowerLv);
            // A missing next-level config, or one with an empty cost list, counts as max level;
            // e.g. a level 3 tower with no level 4 entry shows the max-level text and no cost
            // widgets.
            if (towerCfg == null || towerCfg.LevelCost.Count == 0)
            {
                _view.SetMaxLv();
                return;
            }
            foreach (var costItemValue in towerCfg.LevelCost)
            {
                var wgtArguments = new List<object>();
                wgtArguments.Add(costItemValue);
                var cell = new UICostValueItemController(wgtArguments);
                cell.Root = _view.UpgradeCostRoot;
                AddWidget(cell);
                _costWidgetList.Add(cell);
            }
        }

        private void UpdateEntry()
        {
            _entryList ??= new List<UITowerOperationEntryController>();
            var towerLvList = Locator.ConfigManager.GetTowerLevelList(_towerType);
            int skillCount = 0;
            foreach(var tower in towerLvList)
            {
                // Only levels with a positive skill get a row; a row is dimmed and marked locked
                // when its level is above the tower's.
                if (tower.Skill > 0)
                {
                    skillCount++;
                    bool isValid = tower.Level <= _towerLv;
                    string skillDes = GameScripts.GameFunc.TowerFunc.GetTowerSkillDes(tower);
                    string displayDes = $"Lv. {tower.Level} {skillDes}";
                    if (!isValid)
                    {
                        displayDes += " 未解锁";
                    }
                    // skillCount is the 1-based row number. New rows are added only once it passes
                    // the cached count; e.g. with two rows cached, the third skill adds a row, and
                    // the first two reuse rows 0 and 1.
                    if (_entryList.Count < skillCount)
                    {
                        var entry = new UITowerOperationEntryController(null);
                        AddWidget(entry);
                        entry.Root = _view.EntryRoot;
                        entry.SetParams(isValid, displayDes);
                        _entryList.Add(entry);
                    }
                    else
                    {
                        _entryList[skillCount - 1].SetParams(isValid, displayDes);
                    }
                }
            }
        }

        private void OnUpgradeBtnClick()
        {
            Locator.DataManager.UpgradeTowerOperation(_towerGuid);
        }

        private void OnTransBtnClick()
        {
            // The move window gets the guid and offers the target plots.
            Locator.UIManager.OpenWindow(WINDOWSIGN.TOWER_TRANS, new List<object> { _towerGuid });
            CloseSelf();
        }

        private void OnRemoveBtnClick()
        {
            string text = "确定是否移除该防御塔并返还所有资源？";
            // Removal runs only from the confirm window's callback, which captures the guid; this
            // panel closes without waiting for the answer.
            Locator.UIManager.OpenWindow(WINDOWSIGN.CONFIRM, 
                new List<object>
                {
                    text, (System.Action)(() => 
                    {
                        Locator.DataManager.RemoveTowerOperation(_towerGuid);
                    })
                }
            );
            CloseSelf();
        }

        protected override void AddListeners()
        {
            // Only upgrade-end events are subscribed; the handler re-reads the tower data, so
            // level, stats and costs follow the upgrade.
            _eventGroup.AddListener<GameEventDefine.UpgradeTowerEndEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(UniFramework.Event.IEventMessage message)
        {
            if (message is GameEventDefine.UpgradeTowerEndEvent)
            {
                UpdateView();
            }
        }
    }
}
