/*
 * Walks a monster toward BattleManager.MonsterTarget at the monster's own speed. Every frame it
 * checks for a build agent within attack range and switches to the attack state when one is found.
 */
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.MonsterFsm
{
    public class FsmMonsterWalk:IStateNode
    {
        private MonsterAgent _owner;
        private StateMachine _machine;
        private float distance;
        private float startTime;
        private Vector3 startPoint;
        private Vector3 endPoint;

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as MonsterAgent;
        }

        void IStateNode.OnEnter()
        {
            startPoint = _owner.Position;
            endPoint = BattleManager.MonsterTarget;
            distance = Vector3.Distance(startPoint, endPoint);
            startTime = Time.time;
        }

        void IStateNode.OnUpdate()
        {
            if(distance <= 0f){
                return;
            }
            //每帧向终点插值移动
            float fracJourney = (Time.time - startTime) * _owner.Speed / distance;
            _owner.Position = Vector3.Lerp(startPoint, endPoint, fracJourney);
            //更新区间
            startPoint = _owner.Position;
            distance = Vector3.Distance(startPoint, endPoint);
            startTime = Time.time;
            //检测路径上的防御塔
            BuildAgent buildAgent = GameBase.Locator.GameManager.BattleField.GetMonsterTargetAgent(_owner.Position, _owner.AttackRange);
            if(buildAgent!=null){
                _owner.TargetAgent = buildAgent;
                _machine.ChangeState<FsmMonsterAttack>();
            }
            //检测是否到达
            if(fracJourney >= 1.0f){
                _owner.Position = endPoint;
            }
        }

        void IStateNode.OnExit()
        {
            
        }
    }
}
