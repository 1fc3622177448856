/*
 * Opens a window that shows the text summary of the last battle. On each open it gets the view
 * from the instantiated prefab, sets the fixed labels, makes the close button close this window
 * and copies in the statistics text.
 */
using System.Collections.Generic;

namespace GameScripts.UI.UIBattleStatistics
{
    public class UIBattleStatisticsController : global::UI.UILayerController
    {
        private UIBattleStatisticsView _view;
        /// <summary>
        /// The constructor is protected, so callers outside the class hierarchy create the window
        /// through CreateWindow.
        /// </summary>
        protected UIBattleStatisticsController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIBattleStatisticsView";
        }

        public override void OnOpen()
        {
            base.OnOpen();
            _view = _viewObj.GetComponent<UIBattleStatisticsView>();
            _view.InitView();

            _view.CloseButton.SetClick(CloseSelf);

            // The statistics are read again on every open, so reopening shows the latest battle.
            _view.InfoLabel.text = GameBase.Locator.BattleManager.LastBattleStatistics.GetContent();
        }

        public static UIBattleStatisticsController CreateWindow(List<object> arguments)
        {
            return new UIBattleStatisticsController(arguments);
        }
    }
}
