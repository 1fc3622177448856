using System.Collections.Generic;
using UI;
using UniFramework.Event;
using YooAsset;

namespace GameScripts.UI.UICommon
{
    public class UIResourceBarController : UIWidgetController
    {
        private UIResourceBarView _view;
        List<GameScripts.Enum.VALUE_ITEM_TYPE> _valueTypeList;

        public UIResourceBarController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            _valueTypeList = new List<GameScripts.Enum.VALUE_ITEM_TYPE>()
            {
                GameScripts.Enum.VALUE_ITEM_TYPE.Energy,
                GameScripts.Enum.VALUE_ITEM_TYPE.Coin,
                GameScripts.Enum.VALUE_ITEM_TYPE.Diamond
            };
            _prefabPath = "UIResourceBar";
        }
        protected override void Inited()
        {
            _view = _viewObj.GetComponent<UIResourceBarView>();


            foreach (var item in _valueTypeList)
            {
                UIResourceBarItemController uIControl = new UIResourceBarItemController(new List<object> { item });
                AddWidget(uIControl);
                uIControl.Root = _view.root;
            }
        }
    }
}
