/*
 * Daily task window. On open it makes the mask and close buttons close the window and builds the
 * task list. UpdateList removes existing cells, collects every configured task id, sorts the ids
 * by GetTaskSortValue and adds one cell per id under the content root. A reward-pick event
 * rebuilds the whole list, so a claimed task moves to the end. CreateWindow returns a new instance
 * built from the given arguments.
 */
using System.Collections.Generic;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.Events;
using static GameScripts.EventDefines.GameEventDefine;
using cfg;
using UI;

namespace GameScripts.UI.UIDailyTask
{
    public class UIDailyTaskController : UILayerController
    {
        private UIDailyTaskView _view;
        private int _itemId;

        public UIDailyTaskController(List<object> arguments) : base(arguments)
        { }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIDailyTaskView";
        }

        public override void OnOpen()
        {
            _view = _viewObj.GetComponent<UIDailyTaskView>();
            _view.InitView();
            _view.MaskBtn.SetClick(CloseSelf);
            _view.CloseBtn.SetClick(CloseSelf);

            UpdateList();
        }

        private void UpdateList()
        {
            RemoveAllWidget();
            var dailyTaskList = GameBase.Locator.ConfigManager.GetDailyTaskList();
            List<int> taskIdList = new List<int>();
            foreach (var task in dailyTaskList)
            {
                taskIdList.Add(task.Id);
            }
            // List.Sort is not stable, so tasks with equal sort values may lose config order.
            // Every comparison re-queries config and task state for both ids.
            taskIdList.Sort((id1, id2) =>
            {
                return GetTaskSortValue(id1).CompareTo(GetTaskSortValue(id2));
            });
            foreach (var taskId in taskIdList)
            {
                UIDailyTaskCellController uIControl = new UIDailyTaskCellController(new List<object> { taskId });
                AddWidget(uIControl);
                uIControl.Root = _view.ContentRoot;
            }
        }

        /// <summary>
        /// 已经完成且未领奖的排在最前
        /// 未完成的排在中间
        /// 已经完成已经领奖的排在最后
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private int GetTaskSortValue(int id)
        {
            var taskConfig = GameBase.Locator.ConfigManager.GetDailyTask(id);
            // Progress is looked up by task type, so tasks of the same type share one current
            // value.
            var currentValue = GameBase.Locator.TaskManager.GetDailyTaskValue((GameScripts.Enum.TASK_TYPE)taskConfig.Type);
            var needValue = taskConfig.Value;
            var finished = currentValue >= needValue;
            var pick = GameBase.Locator.TaskManager.GetDailyTaskState(id);
            // Picked is checked before finished, so a picked task ranks 3 even though it is
            // complete. For example, needing 5 with current 5 and unpicked gives 1; current 2
            // gives 2.
            if (pick == (int)GameScripts.Enum.DAILY_TASK_STATE.PICKED)
            {
                return 3;
            }
            else if (finished)
            {
                return 1;
            }
            return 2;

        }

        public static UIDailyTaskController CreateWindow(List<object> arguments)
        {
            return new UIDailyTaskController(arguments);
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<DailyTaskRewardPickEvent>(OnHandleEventMessage);
        }

        void OnHandleEventMessage(IEventMessage message)
        {
            if (message is DailyTaskRewardPickEvent)
            {
                UpdateList();
            }
        }
    }
}
