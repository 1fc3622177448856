/*
 * Connects a tower to a monster target as a laser beam and runs the beam through launch, firing
 * and cooldown states of a state machine. The damage values are copied from the owning tower at
 * construction, and the tower also supplies the fire position and the beam duration. Callers must
 * call StartStateMachine before CoolingDown and set a target before LinkTower2Monster.
 */
using GameScripts.GameActor;
using GameScripts.GameAgent.LaserFsm;
using UnityEngine;
using UniFramework.Machine;

namespace GameScripts.GameAgent
{
    public class LaserAgent : BaseAgent
    {

        private int _damage;
        private int _damageType;
        
        protected StateMachine _stateMachine;
        private TowerAgent _towerAgent;
        private MonsterAgent _targetAgent;
        private string _towerGuid;   
        public string TowerGuid => _towerGuid;
        private Vector3 _targetPosition;
        public Vector3 TargetPosition
        {
            get {
                // The cached position is refreshed while a target is set, so after the target is
                // cleared the last known position is still returned.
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

        public LaserAgent(string towerGuid)
        {
            _towerGuid = towerGuid;
            _towerAgent = GameBase.Locator.GameManager.BattleField.TowerAgentDic[towerGuid];
            
            // Damage and type are snapshots taken here: later changes on the tower do not reach
            // this laser, and a null tower gives 0.
            _damage = _towerAgent?.Damage ?? 0;
            _damageType = _towerAgent?.DamageType ?? 0;
        }

        public int Damage => _damage;
        public int DamageType => _damageType;

        public void Update(float deltaTime)
        {
            // Does nothing until StartStateMachine has created the machine.
            _stateMachine?.Update();
        }


        protected override void Inited()
        {
            var actor = this.Actor as LaserActor;
            actor.LaserPrefabName = "Laser_1";
        }

        protected override BaseActor GetActor()
        {
            return new LaserActor();
        }

        public void SetTargetAgent(MonsterAgent targetAgent)
        {
            _targetAgent = targetAgent;
        }

        protected virtual void InitStateMachine()
        {
            _stateMachine = new StateMachine(this);
            _stateMachine.AddNode<FsmLaserLaunch>();
            _stateMachine.AddNode<FsmLaserFiring>();
            _stateMachine.AddNode<FsmLaserCoolingDown>();
        }

        public virtual void StartStateMachine()
        {
            InitStateMachine();
            _stateMachine.Run<FsmLaserLaunch>();
        }

        #region 打击效果

        public void CoolingDown()
        {
            _stateMachine.Run<FsmLaserCoolingDown>();
        }
        #endregion

        /// <summary>
        /// Puts the beam at the midpoint, sets its length to the distance and rotates it so that 0
        /// degrees points along +y. A (0,0) and B (0,4) give midpoint (0,2), length 4, angle 90 and
        /// rotation 0.
        /// </summary>
        protected void LinkPoints(Vector3 pointA, Vector3 pointB)
        {
            Vector3 midPoint= (pointA + pointB) / 2;
            // 计算两点之间的距离
            var distance = Vector3.Distance(pointA, pointB);

            // 根据两点的坐标计算角度
            var angle = Mathf.Atan2(pointB.y - pointA.y, pointB.x - pointA.x) * Mathf.Rad2Deg;

            Actor.Position = midPoint;
            Actor.Rotation = new Vector3(0, 0, angle - 90);
            (Actor as LaserActor).Length = distance;
            
        }

        public void LinkTower2Monster()
        {
            this.LinkPoints(_towerAgent.GetFirePosition(), _targetAgent.Position);
        }

        public float GetLaserDuration()
        {
            // The duration is 1 unless the owner is a Tower5Agent, which supplies its own.
            float duration = 1f;
            Tower5Agent tower5Agent = _towerAgent as Tower5Agent;
            if (tower5Agent != null)
            {
                duration =tower5Agent.GetDuration();
            }

            return duration;
        }

    }
}
