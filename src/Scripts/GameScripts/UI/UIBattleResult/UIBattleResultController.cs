/*
 * Shows the end-of-battle result window: the rewards, a title for a win, a loss or endless mode,
 * per-tower damage statistics, and an ad button that offers the rewards again. Inited reads the
 * arguments, wires the buttons and fills the view. OnWatchAdvClick relies on _rewardList and
 * _isAdvLimit having been set there. The ad button sends a copy of the rewards, with experience
 * removed, to the ad manager and then closes the window.
 */
using System.Collections.Generic;
using System.Linq;
using cfg;

namespace GameScripts.UI.UIBattleResult
{
    public class UIBattleResultController : global::UI.UILayerController
    {
        private UIBattleResultView _view;
        
        /// <summary>
        /// 奖励列表
        /// </summary>
        private List<TypeItemValue> _rewardList;

        /// <summary>
        /// 是否无尽模式
        /// </summary>
        private bool _isEndless;

        /// <summary>
        /// 广告次数是否达到上限
        /// </summary>
        private bool _isAdvLimit;

        /// <summary>
        /// 广告ID
        /// </summary>
        private const int ADV_ID = 11;

        protected UIBattleResultController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIBattleResultView";
        }

        protected override void Inited()
        {
            base.Inited();
            // Arguments are: [0] the win flag, [1] the reward list, and an optional [2] endless
            // flag. With only two arguments, _isEndless stays false.
            var isWin = (bool)_arguments[0];
            _rewardList = (List<TypeItemValue>)_arguments[1];
            if (_arguments.Count > 2)
            {
                _isEndless = (bool)_arguments[2];
            }

            _view = _viewObj.GetComponent<UIBattleResultView>();
            _view.InitView();
            
            _view.ConfirmBtn.SetClick(OnConfirmClick);
            _view.AdvRewardBtn.SetClick(OnWatchAdvClick);
            _view.CloseBtn.SetClick(CloseSelf);
            
            UpdateRewards();
            UpdateAdvWatchCount();

            // Endless mode replaces the win/loss title and skips the damage statistics entirely.
            if (_isEndless)
            {
                _view.SetEndless();
            }
            else
            {
                _view.SetIsWin(isWin);
                UpdateBattleStatistics();
            }
            
        }

        public override void PlayOpenAudio()
        {
            var isWin = (bool)_arguments[0];
            // Only a win plays a sound; a loss opens silently.
            if (isWin)
            {
                GameBase.Locator.AudioManager.PlaySound("jiesuanshengli", 0.5f);
            }
        }

        private void OnConfirmClick()
        {
            CloseSelf();
        }

        /// <summary>
        /// 更新奖励内容
        /// </summary>
        private void UpdateRewards()
        {
            // A null list adds no reward cells.
            if (_rewardList == null) return;
            
            foreach (var reward in _rewardList)
            {
                // Each reward becomes one item widget, with type, item id and count passed as its
                // arguments in that order.
                var arguments = new List<object>
                {
                    reward.Type,
                    reward.ItemId,
                    reward.Count,
                };
                var item = new GameScripts.UI.UIItem.UIItemController(arguments);
                AddWidget(item);
                item.Root = _view.RewardRoot;
            }
        }

        /// <summary>
        /// 更新战斗统计
        /// </summary>
        private void UpdateBattleStatistics()
        {
            // 根据伤害量排序
            var list = GameBase.Locator.BattleManager.LastBattleStatistics.TowerDamageStatistics.ToList();
            // Sorts by damage, highest first. For example, damages {A:50, B:120} give the order B,
            // A, and only B's cell gets isFirst true.
            list.Sort((a, b) => b.Value.CompareTo(a.Value));
            bool isFirst = true;
            foreach (var item in list)
            {
                var arguments = new List<object>()
                {
                    item.Key,
                    item.Value,
                    isFirst
                };
                var statisticCellController = new UIBattleResultStatisticCellController(arguments);
                statisticCellController.Root = _view.StatisticsRoot;
                AddWidget(statisticCellController);
                
                isFirst = false;
            }
        }

        /// <summary>
        /// 更新广告次数
        /// </summary>
        private void UpdateAdvWatchCount()
        {
            var max = GameBase.Locator.ConfigManager.GetAdvEntry(ADV_ID).Count;
            var watchValue = GameBase.Locator.DataManager.GetAdvWatchValue(ADV_ID);
            // Remaining ad views. For example, max 3 with 1 watched shows "2/3". With 3 watched,
            // canWatch is 0, the button turns gray, and clicks are ignored.
            var canWatch = max - watchValue;

            _view.AdvCountLabel.text = $"{canWatch}/{max}";

            _isAdvLimit = canWatch <= 0;
            _view.AdvRewardBtn.SetGray(_isAdvLimit);
        }

        /// <summary>
        /// 拼接广告奖励列表
        /// </summary>
        private List<TypeItemValue> GetAdRewardList()
        {
            var result = new List<TypeItemValue>();
            if (_rewardList == null) return result;
            
            // Builds new TypeItemValue entries instead of reusing the originals, and filters by
            // ItemId alone.
            foreach (var reward in _rewardList)
            {
                // 去除经验
                if(reward.ItemId != (int)GameScripts.Enum.VALUE_ITEM_TYPE.Exp)
                {
                    result.Add(new TypeItemValue(reward.Type, reward.ItemId, reward.Count));
                }
            }

            return result;
        }

        private void OnWatchAdvClick()
        {
            // The gray button still receives clicks, so the limit is enforced here as well.
            if (_isAdvLimit) return;
            GameBase.Locator.AdvManager.PlayAdv(ADV_ID, new List<object>
            {
                GetAdRewardList()
            });
            // The window closes right after PlayAdv is called, with the filtered reward list
            // passed inside the ad arguments.
            CloseSelf();
        }

        public static UIBattleResultController CreateWindow(List<object> arguments)
        {
            return new UIBattleResultController(arguments);
        }
    }
}
