/*
 * Core skill effect that reuses the CoreSkill1EffectPre prefab but disposes itself after 0.417
 * seconds at normal speed.
 */
namespace GameScripts.GameActor
{
    /// <summary>
    /// 能量源核心的无尽回复特效
    /// </summary>
    public class CoreEndlessRecoverEffectActor : CoreSkillEffectActor
    {
        protected override float GetLifeTime()
        {
            return 0.417f;
        }

        protected override void Init()
        {
            PrefabPath = "CoreSkill1EffectPre";
        }
    }
}
