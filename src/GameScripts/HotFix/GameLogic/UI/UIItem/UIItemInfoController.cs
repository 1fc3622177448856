/*
 * Popup layer showing one item's name, description, owned count and icon, with an optional Use
 * button. Inited reads the arguments, fills the UIItemInfoView, places a UIItemController with
 * clicks disabled under ItemNode, and wires Close and Use. Use calls BagFunc.UseItem and then
 * closes the popup. The constructor is protected, so instances come from CreateWindow.
 */
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.Events;

namespace GameScripts.UI.UIItem
{
    public class UIItemInfoController : UILayerController
    {
        private UIItemInfoView _view;
        private int _type;
        private int _itemId;
        private bool _isFuncDisplay;
        
        protected UIItemInfoController(List<object> arguments) : base(arguments)
        {
            
        }
        
        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIItemInfoView";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIItemInfoView>();
            _view.InitView();

            _type = (int)_arguments[0];
            _itemId = (int)_arguments[1];
            // The third argument is optional. Without it, _isFuncDisplay stays false and the Use
            // button is hidden.
            if (_arguments.Count > 2)
            {
                _isFuncDisplay = (bool)_arguments[2];
            }
            int count = 0;
            // The owned count is looked up only for ITEM_TYPE.Noraml items; every other type shows
            // 0.
            if (_type == (int)GameScripts.Enum.ITEM_TYPE.Noraml)
            {
                count = GameBase.Locator.DataManager.GetItemValueCount(_itemId);
            }
            _view.SetItemId(_type, _itemId);
            _view.SetCount(count);
            // The fourth element, false, disables the embedded icon's button component.
            UIItemController item = new UIItemController(new List<object> { _type, _itemId, count, false});
            item.Root = _view.ItemNode;
            item.Position = Vector2.zero;
            item.SetAnchorCenter();
            AddWidget(item);
            _view.CloseBtn.SetClick(CloseSelf);
            _view.UseBtn.SetClick(OnUseClick);
            UpdateFuncDisplay();
        }

        private void UpdateFuncDisplay()
        {
            // The Use button is shown only when BagFunc allows the item's configured sub-type and
            // the caller also passed true.
            bool isFuncOpen = GameScripts.GameFunc.BagFunc.IsEnableUse((GameScripts.Enum.ITEM_TYPE_SUB)GameBase.Locator.ConfigManager.GetItem(_type, _itemId).ItemType);
            _view.SetFuncDisplay(isFuncOpen && _isFuncDisplay);
        }

        private void OnUseClick()
        {
            GameScripts.GameFunc.BagFunc.UseItem(_type, _itemId);
            CloseSelf();
        }
        
        public static UIItemInfoController CreateWindow(List<object> arguments)
        {
            return new UIItemInfoController(arguments);
        }
    }
}
