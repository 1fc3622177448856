/*
 * Drives one item icon widget. It reads the item type, id, count and an optional click flag from
 * the argument list, then fills its UIItemView once the prefab has loaded. Gray, selected and
 * custom-click state can be set at any time: each public setter stores the value, and its Inner
 * method applies it only when IsLoaded. Inited reapplies all of them, so calls made before loading
 * still take effect afterwards. Selection is drawn by a child UISelectedController created and
 * removed on demand, and the default click opens the item through UIManager.ViewItem.
 */
using System;
using System.Collections.Generic;
using GameScripts.UI.UICommon;
using UI;
using UnityEngine;
using UnityEngine.Events;
using YooAsset;

namespace GameScripts.UI.UIItem
{
    public class UIItemController : UIWidgetController
    {
        private UIItemView _view;
        private int _type;
        private int _itemId;
        private int _count;
        private bool _isGray;
        private bool _isSelected;
        
        /// <summary>
        /// Custom click handler. When set, it is registered on the button after the default
        /// OnItemClick handler.
        /// </summary>
        private UnityAction _clickAction;
        
        private UISelectedController _selectedController;
        
        public int ItemId => _itemId;

        /// <summary>
        /// Defaults to true. Inited overwrites it from the optional fourth argument.
        /// </summary>
        private bool _isEnableClick = true;

        public UIItemController(List<object> arguments) : base(arguments)
        {

        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIItem";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIItemView>();
            // Arguments are unboxed by position. Each of the first three must be a boxed int and
            // the list must hold at least three entries, otherwise the cast or the indexer throws.
            _type = (int)_arguments[0];
            _itemId = (int)_arguments[1];
            _count = (int)_arguments[2];
            if (_arguments.Count > 3)
            {
                _isEnableClick = (bool)_arguments[3];
            }
            else
            {
                _isEnableClick = true;
            }
            // The default handler is set before InnerSetItemClick, so an action stored earlier by
            // SetItemClick is registered after it.
            _view.ItemBtn.SetClick(OnItemClick);
            UpdateItemInfo();
            SetClickEnable();
            InnerSetGray();
            InnerSetSelected();
            InnerSetItemClick();
            UpdateCountLabel();
        }
        
        private void UpdateItemInfo()
        {
            _view.SetItemId(_type, _itemId);
            _view.SetCount(_count);
        }

        private void SetClickEnable()
        {
            // When clicks are disabled, this turns off the button component itself.
            _view.ItemBtn.enabled = _isEnableClick;
        }

        
        private void OnItemClick()
        {
            GameBase.Locator.UIManager.ViewItem(_type, _itemId, false);
        }
        
        public void SetGray(bool isGray)
        {
            _isGray = isGray;
            InnerSetGray();
        }

        private void InnerSetGray()
        {
            if (!IsLoaded)
                return;
            _view.SetGray(_isGray);
        }
        
        public void SetSelected(bool isSelected)
        {
            _isSelected = isSelected;
            InnerSetSelected();
        }

        private void InnerSetSelected()
        {
            if (!IsLoaded)
                return;
            // The selection widget is created only once while selected, so repeated
            // SetSelected(true) calls add no duplicate. Deselecting removes it and clears the
            // field, so the next selection builds a fresh one.
            if (_isSelected)
            {
                if (_selectedController == null)
                {
                    _selectedController = new UISelectedController(null);
                    _selectedController.Root = _view.transform;
                    AddWidget(_selectedController);
                }
            }
            else
            {
                if (_selectedController != null)
                {
                    RemoveWidget(_selectedController);
                    _selectedController = null;
                }
            }
        }


        public void SetItemClick(UnityAction action)
        {
            _clickAction = action;
            InnerSetItemClick();
        }


        private void InnerSetItemClick()
        {
            if (!IsLoaded)
                return;
            if (_clickAction != null)
            {
                _view.ItemBtn.SetClick(_clickAction);
            }
        }

        private void UpdateCountLabel()
        {
            // CountBgObj is shown only for ITEM_TYPE.Noraml items and hidden for every other type.
            _view.SetCountVisible(_type == (int)GameScripts.Enum.ITEM_TYPE.Noraml);
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            // Clears the gray state on unload if it was set.
            if (_isGray)
            {
                SetGray(false);
            }
        }
    }
}
