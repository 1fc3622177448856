/*
 * Holds the saved daily login progress: the last login day, the cumulative login count, and a map
 * of box states keyed by int.
 */
namespace GameScripts.GameData
{
    public struct DailyLoginSaveData
    {
        public int LastLoginDay; // 最后登录的天数 20250214
        public int CumulativeCount; // 累计登录的天数
        public System.Collections.Generic.Dictionary<int, bool> CumulativeBoxStateDic;

        public DailyLoginSaveData(int lastLoginDay,int cumulativeCount, System.Collections.Generic.Dictionary<int, bool> cumulativeBoxStateDic)
        {
            LastLoginDay = lastLoginDay;
            CumulativeCount = cumulativeCount;
            CumulativeBoxStateDic = cumulativeBoxStateDic;

            // A null map is replaced by an empty one, so callers can read from or add to it
            // without a null check.
            if (CumulativeBoxStateDic == null)
            {
                CumulativeBoxStateDic = new System.Collections.Generic.Dictionary<int, bool>();
            }
        }
    }
}
