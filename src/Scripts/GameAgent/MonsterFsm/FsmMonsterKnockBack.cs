/*
 * Pushes a monster back along a set direction at a fixed speed of 10 units per second. OnEnter
 * copies the distance and direction from the monster and works out an end time. Each update moves
 * by speed times frame time, clamped to the distance still left, and returns the monster to its
 * normal state once the end time is reached.
 */
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.MonsterFsm
{
    public class FsmMonsterKnockBack : IStateNode
    {
        private MonsterAgent _owner;
        private StateMachine _machine;

        private float _speed = 10f;
        private float _distance;
        private Vector3 _direction;

        private float _startTime;
        private float _endTime;

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as MonsterAgent;
        }

        public void OnEnter()
        {
            _distance = _owner.KnockBackDistance;
            _direction = _owner.KnockBackDirection;

            _startTime = Time.time;
            // For example, a knockback distance of 2 gives a duration of 0.2 seconds.
            _endTime = _startTime + _distance / _speed;
        }

        public void OnUpdate()
        {
            float d = _speed * Time.deltaTime;
            if (d >= _distance)
            {
                _owner.Position += _direction * _distance;
                Debug.Log("KnockBack Dis = " + _distance);
                _distance = 0;
            }
            else
            {
                _distance -= d;
                _owner.Position += _direction * d;
                Debug.Log("KnockBack Move Dis = " + d);
            }

            if (Time.time >= _endTime)
            {
                _owner.BackToNormalState();
            }
        }

        public void OnExit()
        {
            
        }
    }
}
