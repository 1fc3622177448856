using System.Collections.Generic;
using GameScripts.UI.UIItem;
using UnityEngine;

namespace UI
{
    public class UIEnergyPurchaseController : UILayerController
    {
        private UIEnergyPurchaseView _view;

        protected UIEnergyPurchaseController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIEnergyPurchaseView";
        }

        public static UIEnergyPurchaseController CreateWindow(List<object> arguments)
        {
            return new UIEnergyPurchaseController(arguments);
        }

        public override void OnOpen()
        {
            base.OnOpen();
            _view = _viewObj.GetComponent<UIEnergyPurchaseView>();
            _view.InitView();

            _view.PurchaseBtn.SetClick(OnPurchaseClick);
            _view.CloseButton.SetClick(CloseSelf);

            //设置图标
            int diamondItemID = 1001;
            int energyItemID = 1003;

            cfg.GlobalConfig globalConfig = GameBase.Locator.ConfigManager.GetGlobalConfig();
            int costDiamondCount = globalConfig.DiamondPurchaseEnergyCost;
            int addEnergyCount = globalConfig.DiamondPurchaseEnergy;
            var energyItemController = new UIItemController(new List<object>
            {
                1,
                energyItemID,
                addEnergyCount,
            });
            AddWidget(energyItemController);
            energyItemController.Root = _view.IconRoot;
            energyItemController.SetAnchorCenter();
            energyItemController.Position = Vector2.zero;

            var diamondItem = GameBase.Locator.ConfigManager.GetItem(1, diamondItemID);
            _view.SetDiamondIcon(diamondItem.Icon);
            // 元宝需求数量显示
            _view.PurchaseBtn.SetString(costDiamondCount.ToString());
            
            UpdatePurchaseCount();
        }

        private void UpdatePurchaseCount()
        {
            cfg.GlobalConfig globalConfig = GameBase.Locator.ConfigManager.GetGlobalConfig();
            int purchaseCount = globalConfig.DiamondPurchaseEnergyCount;
            int curCount = GameBase.Locator.DataManager.GetTodayEnergyPurchaseCount();
            _view.SetPurchaseCount($"{curCount}/{purchaseCount}");
        }

        private void OnPurchaseClick()
        {
            GameBase.Locator.DataManager.BuyEnergyOperation();
            UpdatePurchaseCount();
        }
    }
}
