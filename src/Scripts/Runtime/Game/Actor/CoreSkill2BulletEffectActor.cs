/*
 * Core skill effect for the CoreSkill2EffectBulletPre prefab, lasting 0.583 seconds at normal
 * speed.
 */
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 能量核心技能2子弹特效
    /// </summary>
    public class CoreSkill2BulletEffectActor : CoreSkillEffectActor
    {
        protected override float GetLifeTime()
        {
            return 0.583f;
        }

        protected override void Init()
        {
            PrefabPath = "CoreSkill2EffectBulletPre";
        }

        /// <summary>
        /// Left empty, so Inited leaves Position as it was instead of applying the offset.
        /// </summary>
        protected override void InitPosition()
        {
        }
    }
}
