/*
 * Window showing one piece of equipment with its attributes, entries, upgrade cost and action
 * buttons. Argument 0 is either a save guid string or an int equipment id, and argument 1 is the
 * level. Inited resolves the equipment id, adds the item widget and builds the entry and cost
 * rows. It also sets refine button visibility and binds the buttons. Entry and cost widgets are
 * tracked in two lists so each rebuild removes the old ones first. An EquipInfoUpdateEvent
 * carrying this window's guid re-reads the level from save data and rebuilds both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UI;
using cfg;
using GameBase;
using GameScripts.UI.UICommon;
using GameScripts.Enum;
using GameScripts.GameData;
using GameScripts.GameFunc;
using GameScripts.DataModel;
using static GameScripts.EventDefines.GameEventDefine;
using UniFramework.Event;

namespace GameScripts.UI.UIEquip
{
    /// <summary>
    /// 装备UI 界面
    /// </summary>
    public class UIEquipInfoController : global::UI.UILayerController
    {
        private UIEquipInfoView _view;
        private string _guid;
        private int _equipId;
        private int _level;
        private bool _isEquipped;
        List<UIWidgetController> _entryWidgetList = new List<UIWidgetController>();
        List<UIWidgetController> _costWidgetList = new List<UIWidgetController>();


        protected UIEquipInfoController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();

            _prefabPath = "UIEquipInfoView";
        }

        protected override void Inited()
        {
            base.Inited();

            // The as cast yields null for a boxed int, which selects the id-only path where _guid
            // stays null and no save data is used.
            _guid = _arguments[0] as string;
            if (_guid == null)
            {
                _equipId = (int)_arguments[0];
            }
            else
            {
                EquipSaveData? equipSaveData = GameBase.Locator.DataManager.GetEquipSaveData(_guid);
                if (equipSaveData != null)
                    _equipId = equipSaveData.Value.Id;
            }
            
            // The level comes from the arguments here and is only changed later by
            // OnUpgradeUpdate.
            _level = (int)_arguments[1];

            _view = _viewObj.GetComponent<UIEquipInfoView>();

            _isEquipped = GameBase.Locator.DataManager.GetIsEquipEquipped(_guid);

            _view.InitView(_isEquipped);


            // GetArguments rebuilds the same guid-or-id plus level shape this window received, so
            // the item widget is opened in the same way.
            UIEquipController equip = new UIEquipController(GetArguments());
            equip.Root = _view.ItemNode;
            equip.Position = Vector2.zero;
            equip.SetAnchor(Vector2.one * 0.5f, Vector2.one * 0.5f);
            AddWidget(equip);

            UpdateEntryList();

            UpdateUpgradeCost();

            UpdateRefineBtn();

            _view.SetEquipId(_equipId);

            _view.EquipBtn.SetClick(OnEquipClick);
            _view.UpgradeBtn.SetClick(OnEquipUpgrade);
            _view.AutoUpgradeBtn.SetClick(OnEquipAutoUpgrade);
            _view.RefineBtn.SetClick(OnEquipRefine);
            _view.ResetBtn.SetClick(OnEquipReset);
            _view.CloseBtn.SetClick(CloseSelf);
        }

        private void UpdateRefineBtn()
        {
            var configEquip = GameBase.Locator.ConfigManager.GetEquip(_equipId);
            bool isShow = false;
            // EntryDic[0].ItemId is used as the quality needed for entries; the refine button
            // shows only when the equipment's quality reaches it. UpdateEntryList applies the same
            // check before adding entry rows.
            if (configEquip.EntryDic.Count > 0)
            {
                int needQuality = configEquip.EntryDic[0].ItemId;
                if (configEquip.Quality >= needQuality)
                {
                    isShow = true;
                }
            }
            _view.RefineBtn.gameObject.SetActive(isShow);
        }

        private void OnUpgradeUpdate()
        {
            EquipSaveData? equipSaveData = GameBase.Locator.DataManager.GetEquipSaveData(_guid);
            if (equipSaveData != null)
                _level = equipSaveData.Value.Level;

            UpdateEntryList();
            UpdateUpgradeCost();
        }

        private void UpdateUpgradeCost()
        {
            foreach (var item in _costWidgetList)
            {
                RemoveWidget(item);
            }
            _costWidgetList.Clear();
            
            var configEquip = GameBase.Locator.ConfigManager.GetEquip(_equipId);
            // Looks up the next level. For example, at level 3 the cost for level 4 is shown. A
            // null result clears the label and adds no cost rows.
            var configEquipLvl = GameBase.Locator.ConfigManager.GetEquipLevel(configEquip.Type, _level+1);
            if(configEquipLvl==null)
            {
                _view.CostDesLabel.text = "";
                return;
            }

            _view.CostDesLabel.text = "升级消耗:";
            foreach (var item in configEquipLvl.UpgradeCost)
            {
                List<object> widgetArguments = new List<object>();
                widgetArguments.Add(item);
                var entry = new UICostValueItemController(widgetArguments);
                entry.Root = _view.CostRoot;
                AddWidget(entry);
                _costWidgetList.Add(entry);
            }
        }

        private void UpdateEntryList()
        {
            foreach (var item in _entryWidgetList)
            {
                RemoveWidget(item);
            }
            _entryWidgetList.Clear();

            EquipData equipData;
            // Without a guid, a temporary EquipData is built from a new save record with an empty
            // guid and null entries, at the current level.
            if (_guid == null)
                equipData = new EquipData(new EquipSaveData("", _equipId, _level, null));
            else
                equipData = GameBase.Locator.DataManager.GetEquipData(_guid);

            foreach (var item in equipData.AttributeList)
            {
                // Attack speed is left out of the attribute rows.
                if (item.Key == (int)ATTRIBUTE_TYPE.ATTACK_SPEED)
                    continue;

                // SetAttribute runs before AddWidget, while the row is not loaded yet, so the
                // value is stored and shown when the row finishes loading.
                UIEquipEntryController attribute = new UIEquipEntryController(null);
                attribute.SetAttribute(item.Key, item.Value);
                attribute.Root = _view.EntryNode;
                AddWidget(attribute);
                _entryWidgetList.Add(attribute);
            }

            var configEquip = GameBase.Locator.ConfigManager.GetEquip(_equipId);
            if (configEquip.EntryDic.Count > 0)
            {
                int needQuality = configEquip.EntryDic[0].ItemId;
                if (configEquip.Quality >= needQuality)
                {
                    var entryDic = equipData.DicEquipEntry;
                    // Reads keys 1 through the config EntryDic count from the save's entry
                    // dictionary. Each row's validity comes from EquipFunc.GetEntryIsValid for
                    // that slot number.
                    for (int i = 1; i <= configEquip.EntryDic.Count; i++)
                    {
                        EquipEntrySaveData entrySave = entryDic[i];
                        var entry = new UIEquipEntryController(null);
                        entry.SetEntryValue(entrySave.EntryId, entrySave.UsedParams);
                        entry.SetIsValid(EquipFunc.GetEntryIsValid(_equipId, i));
                        entry.Root = _view.EntryNode;
                        AddWidget(entry);
                        _entryWidgetList.Add(entry);
                    }
                }
            }
        }

        private List<object> GetArguments()
        {
            if (_guid == null)
            {
                List<object> arguments = new List<object>();
                arguments.Add(_equipId);
                arguments.Add(_level);
                return arguments;
            }
            else
            {
                List<object> arguments = new List<object>();
                arguments.Add(_guid);
                arguments.Add(_level);
                return arguments;
            }
        }

        /// <summary>
        /// The guid is sent so other windows can refresh for this equipment, then this window
        /// closes.
        /// </summary>
        private void OnEquipClick()
        {
            // 通知相关界面刷新
            EquipInfoViewEquipClickEvent.SendEventMessage(_guid);

            CloseSelf();
        }

        /// <summary>
        /// The view is not refreshed here; it updates when an EquipInfoUpdateEvent with this guid
        /// is handled below.
        /// </summary>
        private void OnEquipUpgrade()
        {
            GameBase.Locator.DataManager.EquipUpgradeOperation(_guid);
        }

        private void OnEquipAutoUpgrade()
        {
            GameBase.Locator.DataManager.EquipAutoUpgradeOperation(_guid);
        }

        private void OnEquipRefine()
        {
            // Closes this window before opening the refine window with the same guid-or-id and
            // current level.
            CloseSelf();
            GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.EQUIP_REFINE, GetArguments());
        }

        private void OnEquipReset()
        {
            GameBase.Locator.DataManager.EquipResetOperation(_guid);
        }

        /// <summary>
        /// The constructor is protected, so windows are created through this factory.
        /// </summary>
        public static UIEquipInfoController CreateWindow(List<object> arguments)
        {
            return new UIEquipInfoController(arguments);
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<EquipInfoUpdateEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(IEventMessage message)
        {
            EquipInfoUpdateEvent Event = message as EquipInfoUpdateEvent;

            // Only events for this window's guid trigger a refresh; with a null guid, only events
            // whose guid is null match.
            if (Event!=null && Event.EquipGuid == _guid)
            {
                OnUpgradeUpdate();
            }
        }
    }
}
