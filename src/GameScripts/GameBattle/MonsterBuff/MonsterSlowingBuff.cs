/*
 * Slow buff that works like the speed-up buff but negates the rate, so the same add and remove
 * factor calls lower the owner's speed and then restore it.
 */
using UnityEngine;
using GameScripts.Enum;
using GameScripts.GameAgent;
using GameBase;
using GameScripts.EventDefines;

namespace GameScripts.GameBattle.MonsterBuff
{
    public class MonsterSlowingBuff : MonsterBuffBase
    {
        private float _slowRate; // 减速倍率

        public MonsterSlowingBuff(string towerGuid, MonsterAgent owner, float slowRate, int duration) : base(towerGuid, owner, duration)
        {
            ID = (int)MONSTER_BUFF.SlowingBuff;
            // The factor is stored negative while Value keeps the positive rate times 10000, so a
            // rate of 0.3 gives factor -0.3 and Value 3000.
            _slowRate = -slowRate;
            value = Mathf.FloorToInt(slowRate * 10000);
        }

        public override void OnApply()
        {
            _owner.AddSpeedFactor(_slowRate);
            _owner.AddSlowEffect();
        }

        public override void OnRemove()
        {
            _owner.RemoveSpeedFactor(_slowRate);
            _owner.RemoveSlowEffect();
        }
    }
}
