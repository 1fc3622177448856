/*
 * Base for timed effects a monster places on a tower, keyed by the source monster's guid. The end
 * time is the game clock at creation plus the duration, IsEnd compares it against Time.time, and
 * ReApply restarts the full duration from now. The lifecycle hooks are empty for subclasses.
 */
using GameScripts.GameAgent;

namespace GameScripts.GameBattle.TowerBuff
{
    public class TowerBuffBase : BuffBase
    {
        protected TowerAgent _owner;

        protected int _duration; // 持续时间

        protected string _monsterGuid; // 怪物唯一id

        protected float endTime;
        /// <summary>
        /// Recomputed on every read, so a buff ends by time alone, whether or not OnRemove has run.
        /// </summary>
        public bool IsEnd => UnityEngine.Time.time >= endTime;
        public float EndTime => endTime;

        /// <summary>
        /// 参数值 放大一万倍进行发送
        /// </summary>
        protected int value;

        public int Value => value;

        public string MonsterGuid => _monsterGuid;

        public TowerBuffBase(string monsterGuid, TowerAgent owner, int duration)
        {
            _monsterGuid = monsterGuid;
            _owner = owner;
            _duration = duration;
            endTime = UnityEngine.Time.time + duration;
        }

        public void ReApply()
        {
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
