/*
 * Actor whose only customization is loading the SelectSign prefab in Init.
 */
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 被选中物品
    /// </summary>
    public class SelectActor : BaseActor
    {
        protected override void Init()
        {
            PrefabPath = "SelectSign";
        }
    }
}
