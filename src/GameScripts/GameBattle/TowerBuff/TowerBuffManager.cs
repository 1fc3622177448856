/*
 * Holds a tower's running buffs, at most one per ID. UpdateBuffs advances them and drops the ended
 * ones. ClearAllBuff ends every buff at once, calling OnRemove on each before emptying the list.
 */
using System.Collections.Generic;

namespace GameScripts.GameBattle.TowerBuff
{
    /// <summary>
    /// 防御塔buff管理
    /// </summary>
    public class TowerBuffManager
    {
        private readonly List<TowerBuffBase> _buffList = new List<TowerBuffBase>();

        /// <summary>
        /// 添加buff，同类buff已存在时重新生效
        /// </summary>
        public void AddBuff(TowerBuffBase buff)
        {
            // A duplicate ID reapplies the running buff and discards the argument instead of
            // stacking a second copy.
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
            // Iterates backwards so removal keeps indexes valid. A buff is taken out of the list
            // before its OnRemove runs.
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

        public void ClearAllBuff()
        {
            foreach (var buff in _buffList)
            {
                buff.OnRemove();
            }
            _buffList.Clear();
        }
    }
}
