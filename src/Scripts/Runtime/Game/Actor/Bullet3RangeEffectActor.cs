/*
 * Actor whose only customization is loading the RangeEffect3Explosion prefab in Init.
 */
namespace GameScripts.GameActor
{
    public class Bullet3RangeEffectActor : BaseActor
    {
        protected override void Init()
        {
            PrefabPath = "RangeEffect3Explosion";
        }
    }
}
