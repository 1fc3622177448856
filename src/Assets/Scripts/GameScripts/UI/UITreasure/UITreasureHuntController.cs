/*
 * Runs the treasure hunt window. It shows today's remaining hunts and the cost of a single hunt
 * and of a multi hunt, checks both limits on click, plays a dot animation, and then asks
 * DataManager to perform the hunt. The multi-hunt size comes from the remaining count and drives
 * both the second button's label and the second cost. A TreasureHuntEvent triggers UpdateInfo,
 * which recomputes the size before rebuilding the costs. _sequence also works as a busy flag: it
 * is non-null while an animation runs and is cleared when the animation finishes or the window
 * unloads.
 */
using System.Collections.Generic;
using cfg;
using DG.Tweening;
using static GameScripts.EventDefines.GameEventDefine;
using GameScripts.UI.UICommon;
using UI;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.Events;

namespace GameScripts.UI.UITreasure
{
    public class UITreasureHuntController : UILayerController
    {
        /// <summary>
        /// Upper bound for the multi-hunt size.
        /// </summary>
        private const int DefaultTimes = 10;
        
        private UITreasureHuntView _view;
        private Sequence _sequence;
        private UICostValueItemController _costController1;
        private UICostValueItemController _costController2;

        private int _huntCountTimes = DefaultTimes;
        
        /// <summary>
        /// The constructor is protected, so instances come from CreateWindow.
        /// </summary>
        protected UITreasureHuntController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UITreasureHuntView";
        }

        protected override void Inited()
        {
            _view = _viewObj.GetComponent<UITreasureHuntView>();
            _view.InitView();
            var resourceBarController = new UICommon.UIResourceBarController(null);
            AddWidget(resourceBarController);
            resourceBarController.Root = _view.ResourceBarNode;
            
            _view.CloseBtn.SetClick(CloseSelf);
            _view.HuntBtn1.SetClick(OnHuntClick1);
            _view.HuntBtn2.SetClick(OnHuntClick2);
            UpdateInfo();
            GameBase.Locator.DataManager.AddDailyRefreshValueOperation((int)GameScripts.Enum.FUNCTION.Treasure);
        }

        private void UpdateInfo()
        {
            // UpdateLeftCount must run first, because UpdateCost reads _huntCountTimes.
            UpdateLeftCount();
            UpdateCost();
        }

        private void UpdateLeftCount()
        {
            var leftCount = GameFunc.CollectionFunc.GetTodayLeftTreasureHuntCount();
            _view.Countlabel.text = leftCount.ToString();
            // A left count of 3 gives 3, 25 gives 10, and 0 gives 1, so the second button never
            // shows x0; the click check then rejects that hunt.
            _huntCountTimes = Mathf.Clamp(leftCount,1,DefaultTimes);
            _view.HuntBtn1.SetString("超能探索 x1");
            _view.HuntBtn2.SetString($"超能探索 x{_huntCountTimes}");
        }

        private void UpdateCost()
        {
            // The old cost widgets are removed before new ones are built, so repeated refreshes do
            // not stack them.
            if (_costController1 != null)
            {
                RemoveWidget(_costController1);
            }
            if (_costController2 != null)
            {
                RemoveWidget(_costController2);
            }
            var costValue1 = GameBase.Locator.ConfigManager.GetTreasureBase().DrawCost.Mul(1);
            var costValue2 = GameBase.Locator.ConfigManager.GetTreasureBase().DrawCost.Mul(_huntCountTimes);
            _costController1 = new UICostValueItemController(new List<object>(){costValue1});
            _costController2 = new UICostValueItemController(new List<object>(){costValue2});
            _costController1.Root = _view.CostRoot1;
            _costController2.Root = _view.CostRoot2;
            _costController1.SetAnchorCenter();
            _costController2.SetAnchorCenter();
            _costController1.Position = Vector2.zero;
            _costController2.Position = Vector2.zero;
            AddWidget(_costController1);
            AddWidget(_costController2);
        }

        private void ShuffleArray(int[] array)
        {
            for (var i=0; i<array.Length; i++)
            {
                var tmp = array[i];
                // Swaps each position with a random index in [0, Length), because the int overload
                // of Random.Range excludes its max.
                var ran = UnityEngine.Random.Range(0, array.Length);
                array[i] = array[ran];
                array[ran] = tmp;
            }
        }
        private void HuntAction(int count)
        {
            // Clicks are ignored while an animation is playing.
            if (_sequence != null)
            {
                return;
            }
            var orderList = new int[] { 0, 1, 2,3,4 };
            _sequence = DOTween.Sequence();
            float interval = 0.1f;
            // Three shuffled rounds over five dots append 15 scale-up tweens of 0.1 s each, about
            // 1.5 s in total. Each scale-back starts from its own tween's OnComplete and is not
            // part of the sequence. _view.Dots needs at least five entries.
            for(var k=0;k<3;k++)
            {
                ShuffleArray(orderList);
                for (var j = 0; j < orderList.Length; j++)
                {
                    var i = orderList[j];
                    var dot = _view.Dots[i];
                    var tween = dot.transform.DOScale(1.6f, interval).SetEase(Ease.OutBack);
                    tween.OnComplete(() => { dot.transform.DOScale(1f, interval).SetEase(Ease.OutBack);});
                    _sequence.Append(tween);
                }
            }
            _sequence.OnComplete(() => { OnSequenceOver(count); });
        }

        private void OnSequenceOver(int count)
        {
            // Clears _sequence before the hunt, so a new hunt can start.
            ClearTweener();
            GameBase.Locator.DataManager.TreasureHuntOperation(count);
        }

        private void OnHuntClick(int count)
        {
            var leftTimes = GameFunc.CollectionFunc.GetTodayLeftTreasureHuntCount();
            // The count is rechecked against today's left count at click time, not against the
            // value cached by UpdateLeftCount.
            if (count > leftTimes)
            {
                GameBase.Locator.NoticeManager.OnNotice("今日寻宝次数不足");
                return;
            }
            var treasureBase = GameBase.Locator.ConfigManager.GetTreasureBase();
            // Only Item1 of the returned tuple decides the result; the cost checked is DrawCost
            // scaled by count.
            if (!GameBase.Locator.DataManager.CheckItemEnough(new List<TypeItemValue>() { treasureBase.DrawCost.Mul(count) }).Item1)
            {
                GameBase.Locator.NoticeManager.OnNotice("道具不足!");
                return;
            }
            HuntAction(count);
        }

        private void OnHuntClick1()
        {
            OnHuntClick(1);
        }

        private void OnHuntClick2()
        {
            OnHuntClick(_huntCountTimes);
        }


        private void ClearTweener()
        {
            if (_sequence != null)
            {
                _sequence.Kill();
                _sequence = null;
            }
        }
        protected override void OnUnload()
        {
            base.OnUnload();
            // Kill without completion keeps OnSequenceOver from running, so no hunt is sent after
            // the window unloads.
            ClearTweener();
        }

        public static UITreasureHuntController CreateWindow(List<object> arguments)
        {
            return new UITreasureHuntController(arguments);
        }
        
        protected override void AddListeners()
        {
            _eventGroup.AddListener<TreasureHuntEvent>(OnHandleEventMessage);
        }
        private void OnHandleEventMessage(IEventMessage message)
        {
            if (message is TreasureHuntEvent)
            {
                UpdateInfo();
            }
        }
    }
}
