/*
 * Shows a defence tower from the prefab passed to the constructor, sorted on the BattleEntity
 * layer with the tower order, and lets callers change its alpha. SetTransparent stores the alpha
 * and applies it once Inited finds the SpriteRenderer, so an alpha set before loading is not lost.
 */
using GameScripts.Enum;
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 防御塔角色
    /// </summary>
    public class TowerActor : BaseActor
    {
        private SpriteRenderer _spriteRenderer;
        /// <summary>
        /// The default alpha of 1 is fully opaque.
        /// </summary>
        private float _transparent = 1;

        public TowerActor(string prefabPath) : base(prefabPath)
        {
        }

        protected override void Inited()
        {
            SortLayer = "BattleEntity";
            SortOrder = (int)SORTING_SORT.Tower;
            _spriteRenderer = Transform.GetComponent<SpriteRenderer>();
            InnerSetTransparent();
        }

        /// <summary>
        /// 设置透明度
        /// </summary>
        public void SetTransparent(float alpha)
        {
            _transparent = alpha;
            InnerSetTransparent();
        }

        private void InnerSetTransparent()
        {
            if (_spriteRenderer == null)
            {
                return;
            }

            // Only alpha changes and the sprite's RGB tint is kept; e.g. 0.5 gives half
            // transparency.
            var color = _spriteRenderer.color;
            color.a = _transparent;
            _spriteRenderer.color = color;
        }
    }
}
