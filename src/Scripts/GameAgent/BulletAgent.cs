/*
 * Base for tower bullets. The constructor copies damage data from the tower found by guid.
 * SetTargetAgent picks a monster, and StartStateMachine runs launch, fly and hit states, stepped
 * by Update. TargetPosition follows the live target and remembers its last position. Subclasses
 * set _speed, swap the prefab in Inited, and replace the hit state in both InitStateMachine and
 * ChangeHitState.
 */
using GameScripts.GameActor;
using GameScripts.GameAgent.BulletFsm;
using UnityEngine;
using UniFramework.Machine;

namespace GameScripts.GameAgent
{
    public class BulletAgent : BaseAgent
    {
        /// <summary>
        /// 飞行速度
        /// </summary>
        protected float _speed;

        /// <summary>
        /// Copied once from the tower, so a later tower change does not affect bullets already
        /// fired.
        /// </summary>
        private int _damage;
        private int _damageType;
        
        protected StateMachine _stateMachine;
        private TowerAgent _towerAgent;
        private MonsterAgent _targetAgent;
        private string _towerGuid;
        private Vector3 _targetPosition;
        
        public Vector3 TargetPosition
        {
            // The getter refreshes the cached position from the target, so it changes state. After
            // the target is cleared with null, the bullet keeps the last position that was read.
            get {
                if (_targetAgent != null)
                {
                    _targetPosition = _targetAgent.Position;
                }

                return _targetPosition;
            }
        }

        public MonsterAgent TargetAgent
        {
            get => _targetAgent;
        }

        private float _bulletLength = 0.51f;
        public BulletAgent(string towerGuid)
        {
            _towerGuid = towerGuid;
            // _speed is not set here and stays 0 unless a subclass sets it.
            _towerAgent = GameBase.Locator.GameManager.BattleField.TowerAgentDic[towerGuid];
            
            _damage = _towerAgent?.Damage ?? 0;
            _damageType = _towerAgent?.DamageType ?? 0;
        }

        public float Speed => _speed;
        public int Damage => _damage;
        public int DamageType => _damageType;
        public float BulletLength => _bulletLength;
        public string TowerGuid => _towerGuid;

        public void Update(float deltaTime)
        {
            // Does nothing until StartStateMachine has run.
            _stateMachine?.Update();
        }


        protected override void Inited()
        {
            var actor = this.Actor as BulletActor;
            actor.BulletPrefabName = "Bullet_1";
        }

        protected override BaseActor GetActor()
        {
            return new BulletActor();
        }

        public void SetTargetAgent(MonsterAgent targetAgent)
        {
            // Passing null keeps the cached TargetPosition in place of clearing it.
            _targetAgent = targetAgent;
        }

        /// <summary>
        /// Subclasses replace the third node. The state chosen in ChangeHitState must be one added
        /// here.
        /// </summary>
        protected virtual void InitStateMachine()
        {
            _stateMachine = new StateMachine(this);
            _stateMachine.AddNode<FsmBulletLaunch>();
            _stateMachine.AddNode<FsmBulletFly>();
            _stateMachine.AddNode<FsmBulletHit>();
        }

        public void StartStateMachine()
        {
            InitStateMachine();
            // Each call rebuilds the machine and starts again at FsmBulletLaunch.
            _stateMachine.Run<FsmBulletLaunch>();
        }

        #region 打击效果

        public virtual void ChangeHitState()
        {
            _stateMachine.ChangeState<FsmBulletHit>();
        }
        #endregion

        /// <summary>
        /// 更新指向目标的朝向
        /// </summary>
        public void UpdateDirection()
        {
            Vector3 lookAtTarget = TargetPosition - Position;
            // Atan2 gives the angle from +x. Subtracting 90 makes a target straight up give 0 and
            // a target to the right give -90.
            float angle = Mathf.Atan2(lookAtTarget.y, lookAtTarget.x) * Mathf.Rad2Deg - 90;
            Rotation = new Vector3(0f, 0f, angle);
        }
    }
}
