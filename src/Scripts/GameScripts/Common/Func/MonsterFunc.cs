/*
 * Builds monster sprite and animation names from a numeric id; both methods pad ids below 10 with
 * one zero and share no state.
 */
namespace GameScripts.GameFunc
{
#nullable enable
    using cfg;
    using GameData;

    public class MonsterFunc
    {
        /// <summary>
        /// 获取怪物图集精灵名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetMonsterSprite(int id)
        {
            // 前缀+两位数
            // 例如：guai_walk_01
            if(id < 10)
            {
                // Id 7 gives guai_walk_07; negative ids also take this branch, so -3 gives
                // guai_walk_0-3.
                return "guai_walk_0" + id;
            }
            return "guai_walk_" + id;
        }

        /// <summary>
        /// 获取怪物动画状态名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetMonsterAnimationName(int id,string state)
        {
            // 前缀+两位数+后缀
            // 例如：guai_walk_01_ani
            if(id < 10)
            {
                return "guai_" + state + "_0" + id + "_ani";
            }
            // Ids of 10 or more are used unpadded, so 12 with state walk gives guai_walk_12_ani
            // and 123 keeps all three digits.
            return "guai_" + state + "_" + id + "_ani";
        }
    }
}
