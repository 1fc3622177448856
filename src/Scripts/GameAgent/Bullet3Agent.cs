/*
 * A bullet whose hit slows monsters in an area. The radius and slow rate are scaled from the
 * Tower3Agent at construction. ChangeHitState routes to a range-hit state that reads HitRange and
 * SlowRate.
 */
using GameBase;
using GameScripts.GameActor;
using GameScripts.GameAgent.BulletFsm;
using UnityEngine;
using UniFramework.Machine;

namespace GameScripts.GameAgent
{
    public class Bullet3Agent : BulletAgent
    {
        private float _hitRange = 0.8f;

        private float _hitRangeIncrease = 1f;
        /// <summary>
        /// 0.8 times one plus the tower's slow-range bonus. A bonus of 0.25 gives 1.0.
        /// </summary>
        public float HitRange
        {
            get { return _hitRange * _hitRangeIncrease; }
        }

        private float _slowRate = 0.3f;

        private float _slowRateIncrease = 1f;
        /// <summary>
        /// 0.3 times one plus the tower's bonus. A bonus of 0.5 gives 0.45.
        /// </summary>
        public float SlowRate
        {
            get { return _slowRate * _slowRateIncrease; }
        }

        public Bullet3Agent(string towerGuid) : base(towerGuid)
        {
            _speed = 5f;

            // If the tower is not a Tower3Agent, both multipliers stay 1: radius 0.8 and rate 0.3.
            Tower3Agent tower3Agent = GameBase.Locator.GameManager.BattleField.TowerAgentDic[towerGuid] as Tower3Agent;
            if (tower3Agent != null)
            {
                this._hitRangeIncrease += tower3Agent.GetSlowRange();
                this._slowRateIncrease += tower3Agent.GetSlowRate();
            }
        }

        protected override void Inited()
        {
            var actor = this.Actor as BulletActor;
            // Replaces the base prefab name.
            actor.BulletPrefabName = "Bullet_3";
        }
        
        protected override void InitStateMachine()
        {
            _stateMachine = new StateMachine(this);
            _stateMachine.AddNode<FsmBulletLaunch>();
            _stateMachine.AddNode<FsmBulletFly>();
            _stateMachine.AddNode<FsmBullet3RangeHit>();
        }

        #region 打击效果，范围伤害
        public override void ChangeHitState()
        {
            // Must match the node added in InitStateMachine.
            _stateMachine.ChangeState<FsmBullet3RangeHit>();
        }
        #endregion
    }
}
