/*
 * Core skill effect on CoreSkill2EffectPre that lasts 0.417 seconds at normal speed.
 */
namespace GameScripts.GameActor
{
    /// <summary>
    /// 核心技能2特效
    /// </summary>
    public class CoreSkill2EffectActor : CoreSkillEffectActor
    {
        /// <summary>
        /// Returns the base lifetime without the speed-scale correction that the unload timer uses.
        /// </summary>
        public float LifeTime => GetLifeTime();

        protected override float GetLifeTime()
        {
            return 0.417f;
        }

        protected override void Init()
        {
            PrefabPath = "CoreSkill2EffectPre";
        }
    }
}
