/*
 * Runs the equipment refine popup, which shows the item's icon, one lockable row per entry and a
 * cost that depends on how many rows are locked. Inited reads the guid and level arguments, then
 * builds icon, rows and cost in that order. Row clicks arrive as lock events; the handler keeps
 * the lock count below the row count, toggles the row and rebuilds the cost. Pressing refine sends
 * the locked row indices to the data manager and closes the popup when it reports success.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UI;
using cfg;
using GameBase;
using GameScripts.Enum;
using GameScripts.GameData;
using GameScripts.GameFunc;
using GameScripts.DataModel;
using GameScripts.UI.UICommon;
using static GameScripts.EventDefines.GameEventDefine;
using UniFramework.Event;


namespace GameScripts.UI.UIEquip
{
    /// <summary>
    /// 装备UI 界面
    /// </summary>
    public class UIEquipRefineController : global::UI.UIPopController
    {
        private UIEquipRefineView _view;
        private string _equipGuid;
        private int _level;
        /// <summary>
        /// Number of currently locked rows; it selects the refine cost config and caps further
        /// locking.
        /// </summary>
        private int _lockCount;

        private UIWidgetController _costWidget;
        /// <summary>
        /// Rows keyed by their 1-based entry index, which is also the index carried by lock events
        /// and submitted on refine.
        /// </summary>
        private Dictionary<int, UIEquipRefineEntryController> _entryWidgetDic = new Dictionary<int, UIEquipRefineEntryController>();

        /// <summary>
        /// Protected, so windows are created through CreateWindow.
        /// </summary>
        protected UIEquipRefineController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();

            _prefabPath = "UIEquipRefineView";
        }

        public static UIEquipRefineController CreateWindow(List<object> arguments)
        {
            return new UIEquipRefineController(arguments);
        }

        protected override void Inited()
        {
            base.Inited();

            _view = _viewObj.GetComponent<UIEquipRefineView>();
            _view.InitView();
            SetTitle("装备洗炼");

            _equipGuid = (string)_arguments[0];
            _level = (int)_arguments[1];
            // Starts at zero because every row below is created unlocked.
            _lockCount = 0;

            UpdateEquipIcon();

            UpdateEntryList();

            // 洗炼消耗
            UpdateCost();

            _view.RefineBtn.SetClick(OnRefineClick);
        }

        private void UpdateEquipIcon()
        {
            List<object> widgetArguments = new List<object>();
            widgetArguments.Add(_equipGuid);
            widgetArguments.Add(_level);

            // Built from the guid, so the icon gets its id from save data and redraws on update
            // events for this equipment.
            UIEquipController equip = new UIEquipController(widgetArguments);
            equip.Root = _view.EquipRoot;
            equip.Position = Vector2.zero;
            equip.SetAnchor(Vector2.one * 0.5f, Vector2.one * 0.5f);
            AddWidget(equip);
        }

        private void UpdateEntryList()
        {
            // Removes rows from an earlier build so that repeated calls do not duplicate them.
            foreach (var item in _entryWidgetDic.Values)
            {
                RemoveWidget(item);
            }
            _entryWidgetDic.Clear();


            EquipData equipData;
            equipData = GameBase.Locator.DataManager.GetEquipData(_equipGuid);

            var configEquip = GameBase.Locator.ConfigManager.GetEquip(equipData.Id);
            // Rows appear only when config has entries and the item's quality reaches the ItemId
            // stored under key 0. Otherwise the list stays empty and refine submits no locks.
            if (configEquip.EntryDic.Count > 0)
            {
                int needQuality = configEquip.EntryDic[0].ItemId;
                if (configEquip.Quality >= needQuality)
                {
                    var entryDic = equipData.DicEquipEntry;
                    // Indices run from 1 through EntryDic.Count. Each is looked up in the saved
                    // entries by the same index and marked valid or not by EquipFunc for that
                    // slot.
                    for (int i = 1; i <= configEquip.EntryDic.Count; i++)
                    {
                        EquipEntrySaveData entrySave = entryDic[i];
                        // Created with null arguments; value, validity and index are set before
                        // the row is added.
                        var entry = new UIEquipRefineEntryController(null);
                        entry.SetEntryValue(entrySave.EntryId, entrySave.UsedParams);
                        entry.SetIsValid(EquipFunc.GetEntryIsValid(equipData.Id, i));
                        entry.SetIndex(i);
                        entry.Root = _view.EntryRoot;
                        AddWidget(entry);
                        _entryWidgetDic.Add(i, entry);
                    }
                }
            }
        }

        private void UpdateCost()
        {
            // Drops the previous cost widget before looking up the cost for the new lock count.
            if (_costWidget != null)
                RemoveWidget(_costWidget);

            var configCost = GameBase.Locator.ConfigManager.GetEquipRefine(_lockCount);
            // When no refine config exists for this lock count, no cost widget is shown.
            if (configCost == null)
                return;

            var cost = configCost.Cost;
            List<object> widgetArguments = new List<object>();
            widgetArguments.Add(cost);
            _costWidget = new UICostValueItemController(widgetArguments);
            _costWidget.Root = _view.CostRoot;
            AddWidget(_costWidget);
        }

        private void OnRefineClick()
        {
            // Collects the indices of locked rows; for example, rows 1 and 3 locked gives 1 and 3.
            List<int> lockList = new List<int>();
            foreach (var item in _entryWidgetDic)
            {
                if (item.Value.IsLock)
                {
                    lockList.Add(item.Key);
                }
            }

            bool isSuccess = GameBase.Locator.DataManager.RefineEquipOperation(_equipGuid, lockList);
            // On failure the popup stays open with its locks intact.
            if(isSuccess)
            {
                CloseSelf();
            }
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<EquipRefineEntryLockEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(IEventMessage message)
        {
            EquipRefineEntryLockEvent Event = message as EquipRefineEntryLockEvent;
            if (Event != null)
            {
                UpdateEntryLock(Event.Index, Event.IsLock);
            }
        }

        private void UpdateEntryLock(int index, bool isLock)
        {
            if(!_entryWidgetDic.ContainsKey(index))
            {
                Debug.LogError("UpdateEntryLock Invalid index");
                return;
            }

            // isLock is the row's state before the click, so false means a lock request. With
            // three rows at most two may be locked, and a third lock attempt shows a notice
            // instead. Requests to unlock always pass this check.
            if(_lockCount >= (_entryWidgetDic.Count-1) && !isLock)
            {
                GameBase.Locator.NoticeManager.OnNotice("最多只能锁住" + (_entryWidgetDic.Count - 1).ToString() + "个词条");
                return;
            }

            var entry = _entryWidgetDic[index];
            entry.ToggleLock();
            // Keeps the counter in step with the toggled row before the cost is recomputed.
            _lockCount += entry.IsLock ? 1 : -1;
            UpdateCost();
        }
    }
}
