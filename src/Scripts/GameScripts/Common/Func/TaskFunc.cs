/*
 * Answers daily-task questions from the task config list and the task manager: whether any reward
 * can be claimed, whether a task's function is open, and which format text describes a task type.
 * The claimable check calls ResetDailyTaskOperation on the data manager before it reads any
 * progress.
 */
namespace GameScripts.GameFunc
{
#nullable enable
    using System;
    using GameScripts.GameData;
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
                // A task counts as done when progress for its type reaches the configured Value;
                // for example, 3 kills against a Value of 3 passes.
                if(GameBase.Locator.TaskManager.GetDailyTaskValue((TASK_TYPE)taskConfig.Type) >= taskConfig.Value)
                {
                    // State 0 is treated as not yet claimed, and the first such task ends the
                    // search with true. An empty list yields false.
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
            // Unlock state comes from the task's FuncId through CommonFunc.GetIsFuncOpen.
            return CommonFunc.GetIsFuncOpen(GameBase.Locator.ConfigManager.GetDailyTask(taskId).FuncId);
        }

        /// <summary>
        /// 获取任务描述
        /// </summary>
        /// <param name="taskType"></param>
        /// <returns></returns>
        public static string GetTaskDes(int taskType)
        {
            // Returns a format string whose {0} slot takes the target count. Any type not listed
            // gives an empty string.
            switch(taskType)
            {
                case(int)TASK_TYPE.LoginGame:
                    return "登录游戏{0}次";
                case(int)TASK_TYPE.EnergyPurchase:
                    return "购买体力{0}次";
                case(int)TASK_TYPE.EquipEnhance:
                    return "装备强化{0}次";
                case(int)TASK_TYPE.KillMonster:
                    return "击杀怪物{0}个";
                case(int)TASK_TYPE.GamePass:
                    return "通关游戏{0}次";
                case(int)TASK_TYPE.EquipCompose:
                    return "合成装备{0}次";
                case(int)TASK_TYPE.GamePassStage:
                    return "通关游戏{0}关";
                case(int)TASK_TYPE.EnergyConsume:
                    return "体力消耗{0}点";
                case(int)TASK_TYPE.WatchAd:
                    return "观看广告{0}次";
                case(int)TASK_TYPE.TechUpgrade:
                    return "提升科技{0}次";
                case(int)TASK_TYPE.DiamondGain:
                    return "累计获得{0}钻石";
                case(int)TASK_TYPE.EndlessGame:
                    return "进行{0}次无尽模式";
                case(int)TASK_TYPE.EquipRefine:
                    return "洗炼{0}次装备";
                default:
                    return "";
            }
        }
    }
}
