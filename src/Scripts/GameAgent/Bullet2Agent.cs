/*
 * A bullet whose hit does area damage. Its explosion radius and burn damage come from the
 * Tower2Agent at construction. ChangeHitState routes to a range-hit state that reads HitRange and
 * BurnDamage.
 */
using GameBase;
using GameScripts.GameActor;
using GameScripts.GameAgent.BulletFsm;
using UnityEngine;
using UniFramework.Machine;

namespace GameScripts.GameAgent
{
    public class Bullet2Agent : BulletAgent
    {
        private float _hitRange = 0.8f;

        private float _hitRangeIncrease = 1f;

        /// <summary>
        /// Base radius times one plus the tower bonus. A bonus of 0.5 gives 0.8 * 1.5 = 1.2.
        /// </summary>
        public float HitRange
        {
            get { return _hitRange * _hitRangeIncrease; }
        }

        private int _burnDamage;
        public int BurnDamage => _burnDamage;

        public Bullet2Agent(string towerGuid) : base(towerGuid)
        {
            _speed = 5f;

            // If the tower is not a Tower2Agent, the defaults stay: radius 0.8 and burn 0.
            Tower2Agent tower2Agent = GameBase.Locator.GameManager.BattleField.TowerAgentDic[towerGuid] as Tower2Agent;
            if (tower2Agent != null)
            {
                this._hitRangeIncrease += tower2Agent.GetExplosionRange();
                // Rounded down, so 3.7 becomes 3.
                this._burnDamage = Mathf.FloorToInt(tower2Agent.GetBurnDamage());
            }
        }

        protected override void Inited()
        {
            var actor = this.Actor as BulletActor;
            // Replaces the base prefab name. It does not add to it.
            actor.BulletPrefabName = "Bullet_2";
        }
        
        protected override void InitStateMachine()
        {
            _stateMachine = new StateMachine(this);
            _stateMachine.AddNode<FsmBulletLaunch>();
            _stateMachine.AddNode<FsmBulletFly>();
            _stateMachine.AddNode<FsmBullet2RangeHit>();
        }

        #region 打击效果，范围伤害
        public override void ChangeHitState()
        {
            // Must match the node added in InitStateMachine.
            _stateMachine.ChangeState<FsmBullet2RangeHit>();
        }
        #endregion
    }
}
