/*
 * Core skill effect on CoreSkill3EffectPre with a 100-second base lifetime and a raised position.
 */
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 核心技能3特效
    /// </summary>
    public class CoreSkill3EffectActor : CoreSkillEffectActor
    {
        /// <summary>
        /// Replaces the default 0.179 vertical offset; Inited assigns this value as Position.
        /// </summary>
        protected override Vector3 PositionOffset()
        {
            return new Vector3(0, 0.406f, 0);
        }

        protected override float GetLifeTime()
        {
            return 100f;
        }

        protected override void Init()
        {
            PrefabPath = "CoreSkill3EffectPre";
        }
    }
}
