/*
 * Shows one daily task row, whose task id comes in argument 0. The row reads the task config and
 * places a coloured progress string into the task's description template. It also builds an item
 * widget for each reward and sets the button to one of three states: unable, picked or ready to
 * claim. Claiming hands the task id to the data manager.
 */
using System.Collections.Generic;
using GameBase;
using GameScripts.Enum;
using GameScripts.GameFunc;
using GameScripts.UI.UIItem;
using UI;
using UnityEngine.Events;
using cfg;

namespace GameScripts.UI.UIDailyTask
{
    public class UIDailyTaskCellController : UIWidgetController
    {
        private UIDailyTaskCellView _view;
        private int _taskId;
        private cfg.DailyTask _task;

        public UIDailyTaskCellController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIDailyTaskCell";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIDailyTaskCellView>();
            _taskId = (int)_arguments[0];
            _task = Locator.ConfigManager.GetDailyTask(_taskId);
            var des = TaskFunc.GetTaskDes(_task.Type);
            var value = Locator.TaskManager.GetDailyTaskValue((TASK_TYPE)_task.Type);
            // Progress replaces the template's {0}; e.g. value 3 and target 5 insert "
            // <color=#ede96b>3/5</color> ".
            des = string.Format(des, " <color=#ede96b>" + value.ToString() + "/" + _task.Value + "</color> ");
            _view.SetInfoText(des);

            UpdateReward();
            UpdateBtnState();
        }

        private void UpdateBtnState()
        {
            int value = Locator.TaskManager.GetDailyTaskValue((TASK_TYPE)_task.Type);
            int need = _task.Value;
            // Unmet progress is checked before the picked state, so it always shows as unable.
            // Only a reached, unpicked task gets a click handler; the other states remove it.
            bool isEnough = value >= need;
            bool isPick = Locator.TaskManager.GetDailyTaskState(_taskId) == (int)DAILY_TASK_STATE.PICKED;
            if (!isEnough)
            {
                _view.SetBtnUnable();
                _view.OperationBtn.RemoveClick();
            }
            else if (isPick)
            {
                _view.SetBtnPicked();
                _view.OperationBtn.RemoveClick();
            }
            else
            {
                _view.SetBtnEnablePick();
                _view.OperationBtn.SetClick(OnPickClick);
            }
        }

        private void UpdateReward()
        {
            // Existing reward widgets are cleared before the reward list is rebuilt.
            RemoveAllWidget();
            foreach (var reward in _task.RewardList)
            {
                List<object> arg = new List<object>();
                // Item arguments are [Type, ItemId, Count] in that order.
                arg.Add(reward.Type);
                arg.Add(reward.ItemId);
                arg.Add(reward.Count);
                UIItemController item = new UIItemController(arg);
                AddWidget(item);
                item.Root = _view.RewardRoot;
            }
        }

        private void OnPickClick()
        {
            // Only forwards the task id; this cell recomputes its button state only in Inited.
            Locator.DataManager.PickDailyTaskRewardOperation(_taskId);
        }
    }
}
