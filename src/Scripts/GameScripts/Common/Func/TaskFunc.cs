namespace GameScripts.GameFunc
{
#nullable enable
    using System;
    using GameScripts.GameData;
    using GameScripts.Manager;
    using GameScripts.Enum;

    public class TaskFunc
    {
        /// <summary>
        /// 是否有每日任务可领取
        /// </summary>
        /// <returns></returns>
        public static bool GetIsEnablePickDailyTask()
        {
            // 挡一次过零
            GameBase.Locator.DataManager.ResetDailyTaskOperation();
            // 判断是否有任务没有领取奖励
            foreach(var taskConfig in GameBase.Locator.ConfigManager.GetDailyTaskList())
            {
                if(GameBase.Locator.TaskManager.GetDailyTaskValue((TASK_TYPE)taskConfig.Type) >= taskConfig.Value)
                {
                    if(GameBase.Locator.TaskManager.GetDailyTaskState(taskConfig.Id) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获取每日任务是否解锁（基于功能开启）
        /// </summary>
        /// <returns></returns>
        public static bool GetIsDailyTaskUnlock(int taskId)
        {
            return CommonFunc.GetIsFuncOpen(GameBase.Locator.ConfigManager.GetDailyTask(taskId).FuncId);
        }

        /// <summary>
        /// 获取任务描述
        /// </summary>
        /// <param name="taskType"></param>
        /// <returns></returns>
        public static string GetTaskDes(int taskType)
        {
            switch(taskType)
            {
                case(int)TASK_TYPE.TASK1:
                    return "登录游戏{0}次";
                case(int)TASK_TYPE.TASK2:
                    return "购买体力{0}次";
                case(int)TASK_TYPE.TASK3:
                    return "装备强化{0}次";
                case(int)TASK_TYPE.TASK4:
                    return "击杀怪物{0}个";
                case(int)TASK_TYPE.TASK5:
                    return "通关游戏{0}次";
                case(int)TASK_TYPE.TASK6:
                    return "合成装备{0}次";
                case(int)TASK_TYPE.TASK7:
                    return "通关游戏{0}关";
                case(int)TASK_TYPE.TASK8:
                    return "体力消耗{0}点";
                case(int)TASK_TYPE.TASK9:
                    return "观看广告{0}次";
                case(int)TASK_TYPE.TASK10:
                    return "提升科技{0}次";
                case(int)TASK_TYPE.TASK11:
                    return "累计获得{0}钻石";
                case(int)TASK_TYPE.TASK12:
                    return "进行{0}次无尽模式";
                case(int)TASK_TYPE.TASK13:
                    return "洗炼{0}次装备";
                default:
                    return "";
            }
        }
    }
}
