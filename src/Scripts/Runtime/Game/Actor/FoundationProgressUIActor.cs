/*
 * Progress bar under the battle UI root that loads the BuildFoundationProgress prefab.
 */
namespace GameScripts.GameActor
{
    /// <summary>
    /// 地基进度条UI
    /// </summary>
    public class FoundationProgressUIActor : ProgressBar
    {
        protected override void SetPrefabPath()
        {
            PrefabPath = "BuildFoundationProgress";
        }
    }
}
