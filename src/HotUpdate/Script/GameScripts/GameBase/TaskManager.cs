/*
 * Answers daily task progress by task type and task state by id. Login progress is a constant 1,
 * the listed types are read from DataManager by the enum's integer value, and any other type
 * yields 0. State lookups pass straight to DataManager.
 */
using GameScripts.Enum;

namespace GameBase
{
    public class TaskManager
    {
        /// <summary>
        /// A type matching no case, including an undefined enum value, falls through to the 0 at
        /// the end.
        /// </summary>
        public int GetDailyTaskValue(TASK_TYPE taskType)
        {
            switch (taskType)
            {
                case TASK_TYPE.LoginGame:
                    return GetDailyLoginGame();
                case TASK_TYPE.EnergyPurchase:
                case TASK_TYPE.EquipEnhance:
                case TASK_TYPE.KillMonster:
                case TASK_TYPE.GamePass:
                case TASK_TYPE.EquipCompose:
                case TASK_TYPE.GamePassStage:
                case TASK_TYPE.EnergyConsume:
                case TASK_TYPE.WatchAd:
                case TASK_TYPE.TechUpgrade:
                case TASK_TYPE.DiamondGain:
                case TASK_TYPE.EndlessGame:
                case TASK_TYPE.EquipRefine:
                    // The cast sends the enum's numeric value, so DataManager must hold progress
                    // under the same integers.
                    return Locator.DataManager.GetDailyTaskValue((int)taskType);
            }
            
            return 0;
        }
        
        public int GetDailyTaskState(int taskId)
        {
            return Locator.DataManager.GetDailyTaskState(taskId);
        }
        
        private int GetDailyLoginGame()
        {
            return 1;
        }

        private int GetDailyEnergyPurchase()
        {
            return Locator.DataManager.GetTodayEnergyPurchaseCount();
        }

        private int GetDailyEquipEnhance()
        {
            return 1;
        }

        private int GetDailyKillMonster()
        {
            return 1;
        }

        private int GetDailyGamePass()
        {
            return 1;
        }

        private int GetDailyEquipCompose()
        {
            return 1;
        }

        private int GetDailyGamePassStage()
        {
            return 1;
        }

        private int GetDailyEnergyConsume()
        {
            return 1;
        }

        private int GetDailyWatchAd()
        {
            return 1;
        }

        private int GetDailyTechUpgrade()
        {
            return 1;
        }

        private int GetDailyDiamondGain()
        {
            return 1;
        }
    }
}
