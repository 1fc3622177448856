/*
 * Keeps a monster's running buffs in one list, at most one per ID. Each UpdateBuffs call advances
 * them and drops those whose IsEnd is set.
 */
using System.Collections.Generic;
using GameScripts.GameBattle.MonsterBuff;

namespace GameScripts.GameBattle
{
    /// <summary>
    /// 怪物buff管理
    /// </summary>
    public class MonsterBuffManager
    {
        private readonly List<MonsterBuffBase> _buffList = new List<MonsterBuffBase>();

        /// <summary>
        /// 添加buff，同类buff已存在时重新生效
        /// </summary>
        public void AddBuff(MonsterBuffBase buff)
        {
            // A buff whose ID is already running is not stored. The running instance gets ReApply
            // and the new object is dropped, so OnApply runs once per ID until that buff is
            // removed.
            var runningBuff = _buffList.Find(item => item.ID == buff.ID);
            if (runningBuff != null)
            {
                runningBuff.ReApply();
                return;
            }

            _buffList.Add(buff);
            buff.OnApply();
        }

        /// <summary>
        /// 更新buff，移除已结束的buff
        /// </summary>
        public void UpdateBuffs()
        {
            // Walking from the end lets RemoveAt delete the current buff without shifting the ones
            // still to visit.
            for (int i = _buffList.Count - 1; i >= 0; i--)
            {
                var buff = _buffList[i];
                buff.OnUpdate();
                if (buff.IsEnd)
                {
                    _buffList.RemoveAt(i);
                    buff.OnRemove();
                }
            }
        }
    }
}
