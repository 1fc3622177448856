/*
 * Ground plot actor whose sprite switches between two named sprites. SetEmpty and SetFoundation
 * record the name and apply it at once if the actor is loaded. Otherwise Inited applies the last
 * recorded name after loading, so calls made before the load are not lost.
 */
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 地皮
    /// </summary>
    public class PlotActor : BaseActor
    {
        private SpriteRenderer _spriteRenderer;
        private string _spriteName;

        protected override void Init()
        {
            PrefabPath = "Plot";
        }

        protected override void Inited()
        {
            _spriteRenderer = ActorObject.GetComponent<SpriteRenderer>();
            InnerSetSprite();
        }

        private void InnerSetSprite()
        {
            if (!IsLoaded)
            {
                return;
            }

            // No name is recorded until SetEmpty or SetFoundation is called, so a plot loaded
            // without either keeps its prefab sprite.
            if (string.IsNullOrEmpty(_spriteName))
            {
                return;
            }

            GameBase.Locator.ResourceManager.LoadSpriteAsync(_spriteName, (name, sprite) =>
            {
                _spriteRenderer.sprite = sprite;
            });
        }

        public void SetEmpty()
        {
            _spriteName = "di01";
            InnerSetSprite();
        }

        public void SetFoundation()
        {
            _spriteName = "di02";
            InnerSetSprite();
        }
    }
}
