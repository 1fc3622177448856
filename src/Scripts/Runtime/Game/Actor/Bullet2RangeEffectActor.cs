/*
 * Actor whose only customization is loading the RangeEffectExplosion prefab in Init.
 */
namespace GameScripts.GameActor
{
    public class Bullet2RangeEffectActor : BaseActor
    {
        protected override void Init()
        {
            PrefabPath = "RangeEffectExplosion";
        }
    }
}
