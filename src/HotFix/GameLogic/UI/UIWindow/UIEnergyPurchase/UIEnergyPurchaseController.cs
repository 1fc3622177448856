/*
 * Energy purchase window. It shows the energy reward as an item widget, the diamond cost on the
 * purchase button, and today's purchases against the daily limit. Cost, reward and limit all come
 * from the global config. Each purchase click calls the data manager's buy operation and then
 * rereads the count.
 */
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
            // Runs on every open, so the view, the button clicks and the item widget are set up
            // again each time the window opens.
            _view = _viewObj.GetComponent<UIEnergyPurchaseView>();
            _view.InitView();

            _view.PurchaseBtn.SetClick(OnPurchaseClick);
            _view.CloseButton.SetClick(CloseSelf);

            //设置图标
            int diamondItemID = (int)GameScripts.Enum.VALUE_ITEM_TYPE.Diamond;
            int energyItemID = (int)GameScripts.Enum.VALUE_ITEM_TYPE.Energy;

            cfg.GlobalConfig globalConfig = GameBase.Locator.ConfigManager.GetGlobalConfig();
            int costDiamondCount = globalConfig.DiamondPurchaseEnergyCost;
            int addEnergyCount = globalConfig.DiamondPurchaseEnergy;
            // Widget arguments are item type, item id and amount, so it shows the energy icon with
            // the reward count.
            var energyItemController = new UIItemController(new List<object>
            {
                (int)GameScripts.Enum.ITEM_TYPE.Noraml,
                energyItemID,
                addEnergyCount,
            });
            // Registered with this window before being placed under IconRoot, centred on the
            // anchor with zero offset.
            AddWidget(energyItemController);
            energyItemController.Root = _view.IconRoot;
            energyItemController.SetAnchorCenter();
            energyItemController.Position = Vector2.zero;

            // Only the icon of this diamond item config is used; the cost number goes on the
            // button below.
            var diamondItem = GameBase.Locator.ConfigManager.GetItem((int)GameScripts.Enum.ITEM_TYPE.Noraml, diamondItemID);
            _view.SetDiamondIcon(diamondItem.Icon);
            // 元宝需求数量显示
            _view.PurchaseBtn.SetString(costDiamondCount.ToString());
            
            UpdatePurchaseCount();
        }

        /// <summary>
        /// The label reads current/limit, e.g. 2/5 after two purchases today with a limit of 5.
        /// </summary>
        private void UpdatePurchaseCount()
        {
            cfg.GlobalConfig globalConfig = GameBase.Locator.ConfigManager.GetGlobalConfig();
            int purchaseCount = globalConfig.DiamondPurchaseEnergyCount;
            int curCount = GameBase.Locator.DataManager.GetTodayEnergyPurchaseCount();
            _view.SetPurchaseCount($"{curCount}/{purchaseCount}");
        }

        private void OnPurchaseClick()
        {
            // BuyEnergyOperation decides whether the purchase goes through; the label is refreshed
            // either way.
            GameBase.Locator.DataManager.BuyEnergyOperation();
            UpdatePurchaseCount();
        }
    }
}
