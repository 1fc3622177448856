/*
 * Builds the ad-reward window. After the prefab loads, the mask and close buttons are wired to
 * close the window. One row widget is created under ContentRoot for each configured ad entry whose
 * effect type is GetItem. Rows are kept in _cellDic by entry id. An AddAdvWatchValueEvent,
 * received through the listener registered in AddListeners, then refreshes every row's remaining
 * count without rebuilding the list. Outside code creates the window through CreateWindow, since
 * the constructor is protected.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.EventDefines;
using UnityEngine;
using UnityEngine.Events;
using Cfg = cfg;

namespace UI.UIAdWatchReward
{
    public class UIAdWatchRewardController : UILayerController
    {
        private UIAdWatchRewardView _view;
        /// <summary>
        /// Keyed by ad entry id; a repeated id replaces the earlier row here, so only the last row
        /// with that id gets count refreshes.
        /// </summary>
        private Dictionary<int, UIAdWatchRewardCellController> _cellDic = new Dictionary<int, UIAdWatchRewardCellController>();
        protected UIAdWatchRewardController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIAdWatchRewardView";
        }

        public static UIAdWatchRewardController CreateWindow(List<object> arguments)
        {
            return new UIAdWatchRewardController(arguments);
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIAdWatchRewardView>();
            _view.InitView();
            _view.MaskBtn.SetClick(CloseSelf);
            _view.CloseBtn.SetClick(CloseSelf);

            RefreshAdWatchItemList();
        }

        private List<Cfg.AdvEntry> GetDataList()
        {
            List<Cfg.AdvEntry> entryList = Locator.ConfigManager.GetAdvEntryList();
            List<Cfg.AdvEntry> dataList = new List<Cfg.AdvEntry>();
            foreach (var entry in entryList)
            {
                // Entries of every other effect type get no row.
                if (entry.Type == (int)GameScripts.Enum.ADV_EFFECT_TYPE.GetItem)
                {
                    dataList.Add(entry);
                }
            }
            return dataList;
        }

        private void RefreshAdWatchItemList()
        {
            var dataList = GetDataList();
            foreach (var data in dataList)
            {
                var wgtArguments = new List<object>();
                wgtArguments.Add(data.Id);
                var cell = new UIAdWatchRewardCellController(wgtArguments);
                AddWidget(cell);
                cell.Root = _view.ContentRoot;
                _cellDic[data.Id] = cell;
            }
        }

        private void RefreshItemCount()
        {
            foreach(var cell in _cellDic.Values)
            {
                cell.UpdateCount();
            }
        }
        protected override void AddListeners()
        {
            _eventGroup.AddListener<GameEventDefine.AddAdvWatchValueEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(UniFramework.Event.IEventMessage message)
        {
            // The event's contents are not read; every row re-reads its own count.
            if (message is GameEventDefine.AddAdvWatchValueEvent)
            {
                OnAddAdvWatchValueEvent();
            }
        }

        private void OnAddAdvWatchValueEvent()
        {
            RefreshItemCount();
        }
    }
}
