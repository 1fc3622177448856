/*
 * Popup layer that lists rewards. The reward list is the first constructor argument; once the view
 * is loaded, Inited reads it, prepares the view, binds the close button to closing, and adds one
 * item widget per reward under the view's reward root.
 */
using GameScripts.UI.UIItem;
using System.Collections.Generic;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.Events;
using UI;

namespace GameScripts.UI.UICommon
{
    public class UICommonRewardController : UILayerController
    {
        private UICommonRewardView _view;
        private List<cfg.TypeItemValue> _rewardList;
        /// <summary>
        /// The constructor is protected, so instances are made through CreateWindow.
        /// </summary>
        protected UICommonRewardController(List<object> arguments) : base(arguments)
        { }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UICommonRewardView";
        }
        protected override void Inited()
        {
            base.Inited();
            // _arguments[0] must be a List<cfg.TypeItemValue>; any other type throws
            // InvalidCastException here, while a null entry passes and leaves the window without
            // rewards.
            _rewardList = (List<cfg.TypeItemValue>)_arguments[0];
            _view = _viewObj.GetComponent<UICommonRewardView>();
            _view.InitView();
            _view.CloseBtn.SetClick(CloseSelf);

            UpdateRewards();
        }

        private void UpdateRewards()
        {
            if (_rewardList == null)
            {
                return;
            }


            foreach (var item in _rewardList)
            {
                // Each item widget receives the reward's type, id and count, in that order, as its
                // arguments.
                UIItemController uIControl = new UIItemController(new List<object> { item.Type, item.ItemId, item.Count });
                AddWidget(uIControl);
                uIControl.Root = _view.RewardRoot;
            }
        }

        public static UICommonRewardController CreateWindow(List<object> arguments)
        {
            return new UICommonRewardController(arguments);
        }
    }
}
