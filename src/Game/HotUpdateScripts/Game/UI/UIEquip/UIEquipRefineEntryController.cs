/*
 * One lockable row in the refine popup. A click does not change the row itself: it broadcasts its
 * index and current lock state, and the popup decides whether to call ToggleLock. Lock changes
 * made before the view loads are stored and then applied in Inited.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UI;
using cfg;
using GameBase;
using GameScripts.Enum;
using static GameScripts.EventDefines.GameEventDefine;

namespace GameScripts.UI.UIEquip
{
    /// <summary>
    /// 装备UI 界面
    /// </summary>
    public class UIEquipRefineEntryController : UIEquipEntryController
    {
        private UIEquipRefineEntryView _view;
        private bool _isLock = false;
        public bool IsLock
        {
            get { return _isLock; }
        }
        private int _index;

        public UIEquipRefineEntryController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();

            _prefabPath = "UIEquipRefineEntry";
        }

        protected override void Inited()
        {
            base.Inited();

            _view = _viewObj.GetComponent<UIEquipRefineEntryView>();
            _view.MaskBtn.SetClick(OnBtnClick);

            InnerSetLock();
        }

        public void SetIndex(int index)
        {
            _index = index;
        }

        public void ToggleLock()
        {
            _isLock = !_isLock;
            InnerSetLock();
        }

        public void SetLock(bool isLock)
        {
            _isLock = isLock;
            InnerSetLock();
        }

        private void InnerSetLock()
        {
            if (!IsLoaded)
                return;

            _view.SetLock(_isLock);
        }

        private void OnBtnClick()
        {
            // Sends the state from before any change; the receiver treats false as a request to
            // lock.
            EquipRefineEntryLockEvent.SendEventMessage(_index, _isLock);
        }
    }
}
