/*
 * Progress bar under the battle UI root that uses the CoreHpBar prefab.
 */
namespace GameScripts.GameActor
{
    /// <summary>
    /// 核心血量UI
    /// </summary>
    public class CoreHpUIActor : ProgressBar
    {
        protected override void SetPrefabPath()
        {
            PrefabPath = "CoreHpBar";
        }
    }
}
