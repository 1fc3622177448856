/*
 * Disturb buff on a tower: applying adds the rate to the tower's disturb total and shows the
 * effect, and removing subtracts the same rate and hides it, logging both steps.
 */
using GameBase;
using GameScripts.GameAgent;
using UnityEngine;

namespace GameScripts.GameBattle.TowerBuff
{
    public class TowerDisturbBuff : TowerBuffBase
    {
        private float _disturbRate; // 干扰倍率

        public TowerDisturbBuff(string monsterGuid, TowerAgent owner, float disturbRate, int duration) : base(monsterGuid, owner, duration)
        {
            ID = 1;
            _disturbRate = disturbRate;
            // Value is the rate times 10000, rounded down, so 0.2 becomes 2000.
            value = Mathf.FloorToInt(disturbRate * 10000);
        }

        public override void OnApply()
        {
            Debug.Log("TowerDisturbBuff OnApply" + _disturbRate);
            _owner.AddDisturbRate(_disturbRate);
            _owner.AddDisturbEffect();
        }

        public override void OnRemove()
        {
            Debug.Log("TowerDisturbBuff OnRemove" + _disturbRate);
            _owner.RemoveDisturbRate(_disturbRate);
            _owner.RemoveDisturbEffect();
        }


    }
}
