/*
 * Turns a summed attribute dictionary, such as the result of GetTowerAttributeDic, into named
 * tower multipliers. Values come in permyriad and are stored as fractions: 2500 becomes 0.25. A
 * null dictionary or one with no known keys leaves every value at 0, and critical chance at its
 * base of 0.05.
 */
using System.Collections.Generic;
using GameScripts.EndlessGameAgent;
using GameScripts.Enum;

namespace GameScripts.EndlessGameAgent
{
    public class EndlessTowerAttribute
    {
        private float _hpIncreasePercent;
        private float _damageIncreasePercent;
        private float _criticalPercent;
        private float _criticalDamagePercent;
        private float _hitDecreasePercent;

        public float HpIncreasePercent => _hpIncreasePercent;
        public float DamageIncreasePercent => _damageIncreasePercent;
        /// <summary>
        /// A fixed 5% base is added to the entry bonus: a 300 permyriad bonus gives 0.08.
        /// </summary>
        public float CriticalPercent => 5.0f / 100 + _criticalPercent;
        public float CriticalDamagePercent => _criticalDamagePercent;
        public float HitDecreasePercent => _hitDecreasePercent;

        public EndlessTowerAttribute(Dictionary<int, int> dic)
        {
            if (dic is null)
            {
                return;
            }
            foreach (var kv in dic)
            {
                // Each key is assigned rather than added, because the dictionary holds already
                // summed values; unknown attribute types are ignored.
                switch (kv.Key)
                {
                    case (int)ENDLESS_ENTRY_TYPE.TowerHpIncrease: _hpIncreasePercent = kv.Value / 10000f; break;
                    case (int)ENDLESS_ENTRY_TYPE.TowerDamageIncrease: _damageIncreasePercent = kv.Value / 10000f; break;
                    case (int)ENDLESS_ENTRY_TYPE.TowerCritRate: _criticalPercent = kv.Value / 10000f; break;
                    case (int)ENDLESS_ENTRY_TYPE.TowerCritDamage: _criticalDamagePercent = kv.Value / 10000f; break;
                    case (int)ENDLESS_ENTRY_TYPE.TowerHitDecrease: _hitDecreasePercent = kv.Value / 10000f; break;
                }
            }
        }
    }
}
