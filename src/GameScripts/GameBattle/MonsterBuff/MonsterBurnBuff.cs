/*
 * Damage-over-time buff: on each update it checks the game clock and, once at least the interval
 * has passed since the last tick, deals its fixed fire damage to the owner in the source tower's
 * name.
 */
using GameScripts.Enum;
using GameScripts.GameAgent;

namespace GameScripts.GameBattle.MonsterBuff
{
    public class MonsterBurnBuff : MonsterBuffBase
    {
        private float _interval; // 间隔时间
        private int _burnDamage; // 伤害

        private float _lastUpdateTime;

        public MonsterBurnBuff(string towerGuid, MonsterAgent owner, int burnDamage, float interval, int duration) : base( towerGuid, owner, duration)
        {
            ID = (int)MONSTER_BUFF.BurnBuff;
            _interval = interval;
            _burnDamage = burnDamage;
            // Value holds the raw damage, without the 10000 scaling the rate-based buffs use.
            value = burnDamage;
        }

        public override void OnApply()
        {
            base.OnApply();
            // The zero check stops a repeated OnApply from resetting the tick clock, so the first
            // hit comes one interval after the first apply.
            if (_lastUpdateTime == 0) _lastUpdateTime = UnityEngine.Time.time;
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            // 定时执行燃烧造成伤害
            if (UnityEngine.Time.time - _lastUpdateTime >= _interval)
            {
                _owner.TakeDamage(TowerGuid, (int)DAMAGE_TYPE.Fire, _burnDamage);
                _lastUpdateTime = UnityEngine.Time.time;
            }
        }
    }
}
