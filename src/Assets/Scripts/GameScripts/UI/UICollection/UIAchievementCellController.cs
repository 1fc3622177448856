/*
 * Fills one achievement cell from config. Init sets the prefab name, and Inited reads the
 * achievement id from the first argument and looks up its config. It then formats the description
 * template with a value from GetAchievementParam and the effect template with the config's effect
 * parameter. Finally it hands the unlock state, type and quality to the view.
 */
using System;
using System.Collections.Generic;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.Events;
using static GameScripts.EventDefines.GameEventDefine;
using GameScripts.GameFunc;
using GameScripts.Enum;
using UI;

namespace GameScripts.UI.UICollection
{
    public class UIAchievementCellController : UIWidgetController
    {
        private UIAchievementCellView _view;
        private int _achievementId;

        public UIAchievementCellController(List<object> arguments) : base(arguments) { }
        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIAchievementCell";
        }
        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIAchievementCellView>();
            // The first argument must be a boxed int, or the unboxing cast throws.
            _achievementId = (int)_arguments[0];
            var achievementConfig = GameBase.Locator.ConfigManager.GetAchievement(_achievementId);
            var achievementDes = CollectionFunc.GetAchievementDes(achievementConfig.Type);
            // string.Format puts the achievement parameter into the description template's {0}; a
            // template without a placeholder simply ignores it.
            _view.DesText.text = string.Format(achievementDes, GetAchievementParam(_achievementId));
            var effectDes = CollectionFunc.GetEffectDes(achievementConfig.EffectType);
            _view.ValueText.text = string.Format(effectDes, achievementConfig.EffectParam);
            _view.AchievementNameText.text = achievementConfig.Name;
            _view.SetDisplay(CollectionFunc.GetIsAchievementUnlock(achievementConfig.Id), achievementConfig.Type);
            _view.SetQuality(achievementConfig.Quality);
        }

        /// <summary>
        /// For stage-pass achievements the first parameter is a stage id, and the stage's name is
        /// shown. For every other type, the first parameter is shown as a number. Only
        /// AchievementParams[0] is read, so the list needs at least one entry.
        /// </summary>
        private string GetAchievementParam(int achievementId)
        {
            var config = GameBase.Locator.ConfigManager.GetAchievement(achievementId);
            if (config.Type == (int)ACHIEVEMENT_TYPE.StagePass)//闯关
            {
                var stageId = config.AchievementParams[0];
                return GameBase.Locator.ConfigManager.GetStage(stageId).Name;
            }
            else
            {
                return config.AchievementParams[0].ToString();
            }


        }
    }
}
