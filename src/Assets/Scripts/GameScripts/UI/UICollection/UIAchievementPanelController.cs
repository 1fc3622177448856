/*
 * Builds the achievement list. Inited clears any child widgets already present, then creates one
 * cell controller for each configured achievement. Each cell gets the achievement id as its only
 * argument and is parented under the view's content root.
 */
using System.Collections.Generic;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.Events;
using static GameScripts.EventDefines.GameEventDefine;
using cfg;
using UI;

namespace GameScripts.UI.UICollection
{
    public class UIAchievementPanelController : UIWidgetController
    {
        private UIAchievementPanelView _view;

        public UIAchievementPanelController(List<object> arguments) : base(arguments) { }
        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIAchievementPanel";

        }
        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIAchievementPanelView>();
            // Clearing first means a repeated Inited does not leave duplicate cells behind.
            RemoveAllWidget();
            var achievementList = GameBase.Locator.ConfigManager.GetAchievementList();
            foreach (var achievement in achievementList)
            {
                UIAchievementCellController uIControl = new UIAchievementCellController(new List<object> { achievement.Id });
                uIControl.Root = _view.ContentRoot;
                AddWidget(uIControl);
            }
        }
    }
}
