/*
 * Base for timed effects a tower places on a monster. It stores the owner, the source tower id, a
 * duration in seconds and an end time on Unity's game clock, where IsEnd becomes true once
 * Time.time reaches the end time. The lifecycle hooks are empty for subclasses to fill.
 */
using UnityEngine;
using GameScripts.GameAgent;

namespace GameScripts.GameBattle.MonsterBuff
{
    public class MonsterBuffBase : BuffBase
    {
        protected MonsterAgent _owner;
        
        protected int _duration; // 持续时间
        
        protected float endTime;
        public bool IsEnd => UnityEngine.Time.time >= endTime;
        public float EndTime => endTime;

        protected string _towerGuid; // 塔的唯一id

        /// <summary>
        /// 参数值 放大一万倍进行发送
        /// </summary>
        protected int value;

        public int Value => value;

        public string TowerGuid => _towerGuid;

        public MonsterBuffBase(string towerGuid, MonsterAgent owner, int duration)
        {
            _owner = owner;
            _duration = duration;
            _towerGuid = towerGuid;
            endTime = UnityEngine.Time.time + duration;
        }

        public void ReApply()
        {
            // Restarts the full duration from now rather than adding to what is left, so a buff
            // with 2 seconds left and duration 5 now ends 5 seconds later.
            endTime = UnityEngine.Time.time + _duration;
        }

        public override void OnApply()
        {
        }

        public override void OnUpdate()
        {
        }

        public override void OnRemove()
        {
        }
    }
}
