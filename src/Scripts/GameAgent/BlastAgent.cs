/*
 * Holds the data for one blast fired by a tower. The constructor looks up the Tower4Agent by guid
 * and copies its damage, damage type, knockback and range-scaled width. Inited sizes the actor
 * from the tower's current Range. StartStateMachine then builds a machine with launch, fly and
 * dissipate states, and Update drives it each frame. The states can read Speed, Direction and
 * GetLinePoints, and can add to HitMonsterSet.
 */
using GameBase;
using GameScripts.GameActor;
using GameScripts.GameAgent.BlastFsm;
using UnityEngine;
using UniFramework.Machine;

namespace GameScripts.GameAgent
{
    public class BlastAgent : BaseAgent
    {
        protected float _speed;

        private int _damageType;
        private int _damage;

        /// <summary>
        /// Returns the set itself, not a copy, so callers can add to it. Nothing in this class
        /// clears it, so entries stay for the agent's whole life.
        /// </summary>
        public System.Collections.Generic.HashSet<string> HitMonsterSet => _hitMonsterSet;
        /// <summary>
        /// 击退宽度
        /// </summary>
        public float Width => _width;

        /// <summary>
        /// 击退距离
        /// </summary>
        public float KnockBackDistance => _knockBackDistance;
        private System.Collections.Generic.HashSet<string> _hitMonsterSet = new System.Collections.Generic.HashSet<string>();

        protected StateMachine _stateMachine;
        private Tower4Agent _towerAgent;
        private string _towerGuid;
        private Vector3 _targetPosition;
        public Vector3 TargetPosition => _targetPosition;
        private Vector3 _direction;
        private float _width;
        private float _knockBackDistance ;
        /// <summary>
        /// Reads the tower's Range on every access, so Inited uses whatever Range the tower has at
        /// that moment. For example, Range 0.5 gives a uniform scale of 1.5.
        /// </summary>
        private float BlastScale => 1f + _towerAgent.Range;
        private const  float DefaultWidth = 0.8f;
        public BlastAgent(string towerGuid)
        {
            _speed = 2f;
            _towerGuid = towerGuid;
            // Damage and damage type are ints copied once here, so a later change to the tower
            // does not change a blast that already exists.
            _towerAgent = GameBase.Locator.GameManager.BattleField.TowerAgentDic[towerGuid] as Tower4Agent;
            _damage = _towerAgent?.Damage ?? 0;
            _damageType = _towerAgent?.DamageType ?? 0;
            _knockBackDistance = _towerAgent.KnockBack;
            // Width grows with the tower's range. For example, Range 0.5 gives 0.8 * 1.5 = 1.2.
            _width = DefaultWidth  * ( 1 + _towerAgent.Range );
        }

        public float Speed => _speed;
        public int Damage => _damage;
        public int DamageType => _damageType;

        public string TowerGuid => _towerGuid;

        public Vector3 Direction { get => _direction; set => _direction = value; }
        /// <summary>
        /// Does nothing until StartStateMachine has created the machine. deltaTime is not passed on
        /// to the states.
        /// </summary>
        public void Update(float deltaTime)
        {
            _stateMachine?.Update();
        }


        protected override void Inited()
        {
            var actor = this.Actor as BlastActor;
            actor.BlastPrefabName = "Blast_1";
            actor.Scale = new Vector3(BlastScale, BlastScale, BlastScale);
        }

        protected override BaseActor GetActor()
        {
            return new BlastActor();
        }

        protected virtual void InitStateMachine()
        {
            _stateMachine = new StateMachine(this);
            _stateMachine.AddNode<FsmBlastLaunch>();
            _stateMachine.AddNode<FsmBlastFly>();
            _stateMachine.AddNode<FsmBlastDissipate>();
        }

        /// <summary>
        /// Each call builds a fresh machine that replaces any earlier one, and starts it in
        /// FsmBlastLaunch.
        /// </summary>
        public void StartStateMachine()
        {
            InitStateMachine();
            _stateMachine.Run<FsmBlastLaunch>();
        }
        /// <summary>
        /// Returns the ends of a segment of length Width, centred on Position and at right angles
        /// to Direction. Only Direction's angle matters, not its length. For example, Direction
        /// (1,0) with width 0.8 gives Position+(0,0.4) and Position+(0,-0.4).
        /// </summary>
        public (Vector3, Vector3) GetLinePoints()
        {
            Vector3 center = Position;
            float angle = Mathf.Atan2(_direction.y, _direction.x);
            float w = Mathf.Cos(angle) * _width / 2;
            float h = Mathf.Sin(angle) * _width / 2;
        
            // 计算垂直线的两个端点
            Vector3 point1 = center + new Vector3(-h, w, 0);
            Vector3 point2 = center + new Vector3(h, -w, 0);
            return (point1, point2);
        }
    }
}
