/*
 * Shows one tower at a time with its six equipment slots, its summed HP and attack, and a menu of
 * enabled towers. The arrow buttons and menu-cell events move _towerIndex, and SetTowerInfo
 * applies it. SetTowerInfo moves the highlight and red dot registration to the new tower,
 * refreshes the slot widgets and broadcasts BagTowerTypeUpdateEvent so the bag list filters to
 * this tower. Equip-click events load or unload equipment on the shown tower. Map and info events
 * refresh the slots, stats and red dots.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.Enum;
using GameScripts.EventDefines;
using GameScripts.GameData;
using GameScripts.UI.UIEquip;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UniFramework.Event;

namespace GameScripts.UI.UIBag
{
    public class UIBagTowerInfoPanelController : UIWidgetController
    {
        public int TowerType => _towerType;

        private UIBagTowerInfoPanelView _view;
        /// <summary>
        /// Maps a slot number (1 to 6) to the widget showing that slot's equipment. Only occupied
        /// slots have an entry, which lets UpdateEquipInfo compare old and new guids per slot.
        /// </summary>
        private readonly Dictionary<int, UIEquipController> _equipDict = new();
        /// <summary>
        /// Maps a tower type to its menu cell, so SetTowerInfo can move the selection highlight.
        /// </summary>
        private readonly Dictionary<int, UIBagTowerMenuCellController> _menuCellDic = new();
        private List<int> _towerTypeList;
        private int _towerIndex;
        private int _towerType;

        public UIBagTowerInfoPanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIBagTowerInfoPanel";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIBagTowerInfoPanelView>();

            _view.EquipBtn.SetString("一键装备");
            _view.EquipBtn.SetClick(OnEquipClick);
            _view.RightBtn.SetClick(OnRightClick);
            _view.LeftBtn.SetClick(OnLeftClick);

            // The tower list is built once here and the panel starts on its first entry.
            UpdateTowerTypeList();
            _towerIndex = 0;
            SetTowerInfo();
        }

        private void UpdateTowerTypeList()
        {
            // The order of this list sets the cycling order of the left and right buttons.
            _towerTypeList = GameScripts.GameFunc.TowerFunc.GetEnableTowerList();

            foreach (var tType in _towerTypeList)
            {
                var controller = new UIBagTowerMenuCellController(new List<object>() {tType});
                AddWidget(controller);
                controller.Root = _view.MenuCellRoot;
                controller.SetSelected(false);
                _menuCellDic[tType] = controller;
            }
        }

        private void OnEquipClick()
        {
            GameScripts.GameFunc.EquipFunc.EquipTowerQuickly(_towerType);
        }

        private void SetTowerInfo()
        {
            // With no enabled towers the panel is hidden and _towerType becomes 0. The early
            // return also avoids indexing into the empty list.
            if (_towerTypeList.Count == 0)
            {
                _viewObj.gameObject.SetActive(false);
                _towerType = 0;
                return;
            }

            // Must run before _towerType is overwritten below: it unhighlights the previous tower
            // and drops its red dot registration, or the old cell would stay selected.
            if (_menuCellDic.ContainsKey(_towerType))
            {
                _menuCellDic[_towerType].SetSelected(false);
                Locator.RedDotManager.UnRegister("EquipTower", _towerType.ToString(), this);
            }

            _viewObj.gameObject.SetActive(true);
            _towerType = _towerTypeList[_towerIndex];
            if (_menuCellDic.ContainsKey(_towerType))
            {
                _menuCellDic[_towerType].SetSelected(true);
            }

            var towerCfg = Locator.ConfigManager.GetTower(_towerType, 1);
            _view.SetTowerImg(towerCfg.Image);

            UpdateEquipInfo();

            // Each tower has its own red dot under key EquipTower, anchored to the equip button at
            // offset (65, 24).
            RecordRedDotRoot("EquipTower", _towerType.ToString(), _view.EquipBtn.transform, new Vector2(65, 24));
            Locator.RedDotManager.Register("EquipTower", _towerType.ToString(), this);

            GameEventDefine.BagTowerTypeUpdateEvent.SendEventMessage(_towerType);
        }

        /// <summary>
        /// Sums HP and ATTACK over all equipped pieces in slots 1 to 6 and ignores other attribute
        /// types. For example, slot 1 with HP 100 and slot 3 with HP 50 and ATTACK 20 give hp 150
        /// and attack 20.
        /// </summary>
        private void UpdateEquipAttribute()
        {
            int hp = 0;
            int attack = 0;
            for (int slot = 1; slot <= 6; slot++)
            {
                string equipGuid = Locator.DataManager.GetTowerEquipGuid(_towerType, slot);
                if (string.IsNullOrEmpty(equipGuid))
                {
                    continue;
                }
                var equipData = Locator.DataManager.GetEquipData(equipGuid);
                foreach (var kv in equipData.AttributeList)
                {
                    switch ((ATTRIBUTE_TYPE) kv.Key)
                    {
                        case ATTRIBUTE_TYPE.HP:
                            hp += kv.Value;
                            break;
                        case ATTRIBUTE_TYPE.ATTACK:
                            attack += kv.Value;
                            break;
                    }
                }
            }
            
            _view.SetHp(hp);
            _view.SetAttack(attack);
        }

        /// <summary>
        /// Updates slots one by one: a widget whose guid still matches is kept, otherwise it is
        /// removed and a new one is made if the slot is now occupied. For example, slot 2 going
        /// from A to B swaps widgets, and slot 4 going from C to empty only removes.
        /// </summary>
        private void UpdateEquipInfo()
        {
            for (int slot = 1; slot <= 6; slot++)
            {
                string newGuid = Locator.DataManager.GetTowerEquipGuid(_towerType, slot);
                if (_equipDict.ContainsKey(slot))
                {
                    var controller = _equipDict[slot];
                    if (controller.GetGuid() == newGuid)
                    {
                        continue;
                    }

                    RemoveWidget(controller);
                    Debug.Log("Equip Remove " + string.IsNullOrEmpty(controller.GetGuid()) + " (" +
                              controller.GetGuid() + ") => " + newGuid);
                    _equipDict.Remove(slot);
                }

                if (!string.IsNullOrEmpty(newGuid))
                {
                    var equipSaveData = Locator.DataManager.GetEquipSaveData(newGuid);
                    var controller = new UIEquipController(new List<object>
                    {
                        newGuid,
                        equipSaveData.Value.Level
                    });

                    AddWidget(controller);
                    // The widget is parented to the slot's node and centred on it.
                    controller.Root = _view.GetEquipNode(slot);
                    controller.Position = Vector2.zero;
                    controller.SetAnchorCenter();

                    _equipDict.Add(slot, controller);
                }
            }
            
            // Runs after the slot loop because the red dot pass reads _equipDict, which must
            // already match the new slots.
            UpdateEquipAttribute();
            UpdateEquipLevelUpRedDot();
        }

        // 更新装备可升级装备
        private void UpdateEquipLevelUpRedDot() {
            for (int i = 1; i <= 6; i++)
            {
                if (!_equipDict.ContainsKey(i))
                {
                    continue;
                }

                var controller = _equipDict[i];
                controller.SetRedDot(GameScripts.GameFunc.EquipFunc.GetIsEnableEquipUpLevel(controller.GetGuid()));
            }
        }

        /// <summary>
        /// Wraps round, so moving left from index 0 goes to the last tower.
        /// </summary>
        private void OnLeftClick()
        {
            _towerIndex--;
            if (_towerIndex < 0)
            {
                _towerIndex = _towerTypeList.Count - 1;
            }

            SetTowerInfo();
        }

        /// <summary>
        /// Wraps round, so moving right from the last tower returns to index 0.
        /// </summary>
        private void OnRightClick()
        {
            _towerIndex++;
            if (_towerIndex >= _towerTypeList.Count)
            {
                _towerIndex = 0;
            }

            SetTowerInfo();
        }

        private void OnMenuCellClick(int towerType)
        {
            // Turns the clicked type into a list position, so the arrow buttons continue from it.
            _towerIndex = _towerTypeList.IndexOf(towerType);
            SetTowerInfo();
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<GameEventDefine.EquipInfoViewEquipClickEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.EquipTowerMapUpdateEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.BagTowerTypeClickEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.EquipInfoUpdateEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(IEventMessage message)
        {
            // A piece equipped on the shown tower is unloaded, and one on another tower is
            // ignored. An unequipped piece is loaded onto the shown tower. No widgets change here;
            // the slots refresh when EquipTowerMapUpdateEvent arrives.
            if (message is GameEventDefine.EquipInfoViewEquipClickEvent clickEvent)
            {
                var equipGuid = clickEvent.EquipGuid;
                if (Locator.DataManager.GetIsEquipEquipped(equipGuid))
                {
                    if (Locator.DataManager.GetTowerTypeByEquipGuid(equipGuid) != _towerType)
                    {
                        return;
                    }

                    Locator.DataManager.UnloadEquipOperation(_towerType, equipGuid);
                }
                else
                {
                    Locator.DataManager.LoadEquipOperation(_towerType, equipGuid);
                }
            }
            else if (message is GameEventDefine.EquipTowerMapUpdateEvent)
            {
                UpdateEquipInfo();
            }
            else if (message is GameEventDefine.EquipInfoUpdateEvent)
            {
                // Only stats and level-up red dots change; the slot widgets are kept.
                UpdateEquipAttribute();
                UpdateEquipLevelUpRedDot();
            }
            else if (message is GameEventDefine.BagTowerTypeClickEvent towerTypeClickEvent)
            {
                OnMenuCellClick(towerTypeClickEvent.TowerType);
            }
        }
    }
}
