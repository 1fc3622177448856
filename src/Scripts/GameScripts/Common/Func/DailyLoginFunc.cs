/*
 * Reports whether any cumulative login reward can be claimed. It scans every cumulative config and
 * returns true on the first one that is not yet picked and whose required count the player's
 * cumulative login days have reached. An empty config list gives false.
 */
using cfg;
using GameBase;

namespace GameScripts.GameFunc
{
    public class DailyLoginFunc
    {
        public static bool GetIsCumulativeRewardEnablePick()
        {
            var dayCount = Locator.DataManager.GetDailyLoginCumulativeCount();
            var cfgList = Locator.ConfigManager.GetDailyLoginCumulativeList();
            foreach (var cfg in cfgList)
            {
                if (!Locator.DataManager.GetIsCumulativeRewardPicked(cfg.Id) && dayCount >= cfg.Count)
                {
                    return true;
                }
            }
            return false;
        }


    }
}
