/*
 * Drives a blast while it travels in a straight line. OnCreate copies speed and direction from the
 * owner once, and OnEnter rotates the blast to face that direction. Each update moves the blast,
 * damages the monsters on its line segment and switches to the dissipate state once the blast
 * leaves the vertical bounds.
 */
using System.Collections.Generic;
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.BlastFsm
{
    public class FsmBlastFly : IStateNode
    {
        private BlastAgent _owner;
        private StateMachine _machine;
        private float _speed; //飞行的速度
        private float _dissipateTime; //消逝的时间
        private Vector3 _direction; //飞行的方向

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as BlastAgent;
            _speed = _owner.Speed;
            _direction = _owner.Direction;
        }

        void IStateNode.OnEnter()
        {
            AdjustDirection();
        }

        //调整旋转角度
        private void AdjustDirection()
        {
            // Atan2 gives the heading in degrees. A direction of (0,1) yields 90 and a final z
            // rotation of 0, while (1,0) yields 0 and a z rotation of -90.
            float angle = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg;
            Vector3 dir = new Vector3(0, 0, angle - 90); //减去90，补充sprite的偏移
            _owner.Rotation = dir;
        }

        //寻找线段上的怪物 
        private List<MonsterAgent> FindMonsters()
        {
            (Vector3 beginPos, Vector3 endPos) = _owner.GetLinePoints();

            BattleAgentBase battleAgent = GameBase.Locator.BattleManager.BattleAgent;
            if (battleAgent == null)
            {
                return null;
            }

            return battleAgent.FindLineMonsters(beginPos, endPos);
        }

        void IStateNode.OnUpdate()
        {
            _owner.Position += _direction * (_speed * Time.deltaTime);

            if (GameBase.Locator.BattleManager.BattleAgent == null)
            {
                return;
            }

            var monsters = FindMonsters();

            foreach (var monster in monsters)
            {
                // HitMonsterSet is keyed on the monster guid, so each monster is damaged and
                // knocked back at most once per blast, even though it stays on the line for many
                // frames.
                if (!_owner.HitMonsterSet.Contains(monster.MonsterGuid))
                {
                    _owner.HitMonsterSet.Add(monster.MonsterGuid);
                    monster.TakeDamage(_owner.TowerGuid, _owner.DamageType, _owner.Damage);
                    // Knockback only applies to monsters that survived the hit, and a
                    // KnockBackDistance of zero or less turns it off.
                    if (!monster.IsDead && _owner.KnockBackDistance > 0)
                    {
                        monster.ToKnockBack(_direction, _owner.KnockBackDistance);
                    }
                }
            }

            // Only the y coordinate is checked, so a blast moving sideways keeps flying until its
            // absolute y passes 6.
            if (Mathf.Abs(_owner.Position.y) > 6f)
            {
                //超出摄像机范围
                _machine.ChangeState<FsmBlastDissipate>();
            }
        }

        void IStateNode.OnExit()
        {
        }
    }
}
