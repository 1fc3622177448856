/*
 * Core skill effect on CoreSkill1EffectPre whose 100-second base lifetime, divided by the speed
 * scale, sets its unload timer.
 */
namespace GameScripts.GameActor
{
    /// <summary>
    /// 核心技能1特效
    /// </summary>
    public class CoreSkill1EffectActor : CoreSkillEffectActor
    {
        protected override float GetLifeTime()
        {
            // 能量源核心之战意喷发
            return 100f;
        }

        protected override void Init()
        {
            PrefabPath = "CoreSkill1EffectPre";
        }
    }
}
