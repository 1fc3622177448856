/*
 * A lightning variant of LaserAgent. It uses a lightning prefab and its own launch, firing and
 * cooling-down states, starting at launch. Link draws the bolt from StartPosition to
 * TargetPosition through LinkPoints.
 */
using GameScripts.GameActor;
using GameScripts.GameAgent.LaserFsm;
using GameScripts.GameAgent.LightningFsm;
using UnityEngine;
using UniFramework.Machine;

namespace GameScripts.GameAgent
{
    public class LightningAgent : LaserAgent
    {
        private Vector3 _startPosition;

        public Vector3 StartPosition
        {
            get { return _startPosition; }
            set { _startPosition = value; }
        }

        public LightningAgent(string towerGuid) : base(towerGuid)
        {
        }
        
        protected override void Inited()
        {
            var actor = this.Actor as LaserActor;
            actor.LaserPrefabName = "Lightning_1";
        }

        protected override void InitStateMachine()
        {
            _stateMachine = new StateMachine(this);

            // Replaces the node set entirely. Only these three lightning states can be entered.
            _stateMachine.AddNode<FsmLightningCoolingDown>();
            _stateMachine.AddNode<FsmLightningFiring>();
            _stateMachine.AddNode<FsmLightningLaunch>();
        }

        public override void StartStateMachine()
        {
            InitStateMachine();
            // Rebuilds the machine and enters FsmLightningLaunch first.
            _stateMachine.Run<FsmLightningLaunch>();
        }
        
        public void Link()
        {
            // StartPosition defaults to the zero vector unless it is set before this call.
            this.LinkPoints(StartPosition, TargetPosition);
        }
    }
}
