/*
 * Area impact for the second bullet kind. On entering, it finds the monsters within HitRange of
 * the target position and damages each one, adding a burn buff when the bullet carries burn
 * damage. It then removes the bullet and spawns an explosion effect sized to the range.
 */
using GameScripts.Enum;
using GameScripts.GameBattle.MonsterBuff;
using UniFramework.Machine;
using UnityEngine;

namespace GameScripts.GameAgent.BulletFsm
{
    public class FsmBullet2RangeHit : IStateNode
    {
        private Bullet2Agent _owner;
        private StateMachine _machine;

        void IStateNode.OnCreate(StateMachine machine)
        {
            _machine = machine;
            _owner = _machine.Owner as Bullet2Agent;
        }

        void IStateNode.OnEnter()
        {
            BattleAgentBase battleAgent = GameBase.Locator.BattleManager.BattleAgent;
            if (battleAgent == null)
            {
                // Without a battle agent, the bullet is neither removed nor given an effect.
                return;
            }

            //当前伤害类型可作用的怪物
            var monsters = battleAgent.FindRangeMonsters(_owner.TargetPosition, _owner.HitRange);
            foreach (var monster in monsters)
            {
                monster.TakeDamage(_owner.TowerGuid, _owner.DamageType, _owner.Damage);
                if (_owner.BurnDamage > 0)
                {
                    //增加灼烧效果
                    monster.ApplyBuff(new MonsterBurnBuff(_owner.TowerGuid, monster, _owner.BurnDamage, 1.0f, 3));
                }
            }

            // Removal comes after the damage loop but before CreateEffect, which still reads
            // TargetPosition and HitRange from the removed bullet.
            battleAgent.RemoveBullet(_owner);

            //增加爆炸特效
            CreateEffect();
        }

        void IStateNode.OnUpdate()
        {
        }

        void IStateNode.OnExit()
        {
        }

        //攻击爆炸特效
        private void CreateEffect()
        {
            BattleAgentBase battleAgent = GameBase.Locator.BattleManager.BattleAgent;
            if (battleAgent == null) return;
            EffectAgent effectAgent = battleAgent.CreateEffect(EFFECT_AGENT_TYPE.BULLET2);
            //攻击范围倍数
            effectAgent.Position = _owner.TargetPosition;
            // The scale is the range's diameter divided by 1.6. A HitRange of 0.8 gives a scale of
            // 1, and a HitRange of 1.6 gives a scale of 2.
            effectAgent.Scale = Vector3.one * _owner.HitRange * 2 / 1.6f;
        }
    }
}
