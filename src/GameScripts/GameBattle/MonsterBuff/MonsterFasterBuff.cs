/*
 * Speed-up buff: applying adds the rate as a speed factor on the owner and shows the speed effect,
 * and removing subtracts the same factor and hides the effect, so OnApply and OnRemove must come
 * in pairs.
 */
using UnityEngine;
using GameScripts.Enum;
using GameScripts.GameAgent;
using GameBase;
using GameScripts.EventDefines;

namespace GameScripts.GameBattle.MonsterBuff
{
    public class MonsterFasterBuff : MonsterBuffBase
    {
        private float _fasterRate; // 加速倍率

        public MonsterFasterBuff(string towerGuid, MonsterAgent owner, float fasterRate, int duration) : base(towerGuid, owner, duration)
        {
            ID = (int)MONSTER_BUFF.FasterBuff;
            _fasterRate = fasterRate;
            // Value is the rate times 10000, rounded down, so 0.25 becomes 2500.
            value = Mathf.FloorToInt(fasterRate * 10000);
        }

        public override void OnApply()
        {
            _owner.AddSpeedFactor(_fasterRate);
            _owner.AddFasterEffect();
        }

        public override void OnRemove()
        {
            _owner.RemoveSpeedFactor(_fasterRate);
            _owner.RemoveFasterEffect();
        }
    }
}
