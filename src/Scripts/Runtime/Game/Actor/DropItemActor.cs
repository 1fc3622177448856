/*
 * Shows a dropped item with a sprite chosen by name, and can fly it to the world origin to be
 * collected. SetSpriteName and Inited both call InnerSetSpriteName, which loads the sprite only
 * once the prefab is loaded and a name is set. Unloading kills a running collect tween, so its
 * completion callback is not called.
 */
using DG.Tweening;
using GameScripts.Enum;
using UnityEngine;
using UnityEngine.Events;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 掉落物品
    /// </summary>
    public class DropItemActor : BaseActor
    {
        private SpriteRenderer _spriteRenderer;
        private string _spriteName;
        private Tweener _collectTweener;

        protected override void Init()
        {
            PrefabPath = "DropItemActorPre";
        }

        protected override void Inited()
        {
            base.Inited();
            ActorObject.layer = (int)OBJECT_LAYER.Battle;
            _spriteRenderer = ActorObject.GetComponent<SpriteRenderer>();
            if (_spriteRenderer)
            {
                _spriteRenderer.sortingLayerName = "BattleEffect";
            }
            InnerSetSpriteName();
        }

        public void StartCollectAnimation(UnityAction onComplete)
        {
            // Moves to the world origin over 2 seconds, easing out. onComplete must not be null,
            // as it is invoked without a check. The prefab must be loaded first, since ActorObject
            // is used directly.
            _collectTweener = ActorObject.transform.DOMove(Vector3.zero, 2).OnComplete(() =>
            {
                _collectTweener = null;
                onComplete.Invoke();
            }).SetEase(Ease.OutQuad);
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            if (_collectTweener != null)
            {
                // DOTween's Kill without arguments does not run OnComplete, so the collect
                // callback is skipped when the item unloads mid-flight.
                _collectTweener.Kill();
                _collectTweener = null;
            }
        }

        /// <summary>
        /// 设置图标
        /// </summary>
        public void SetSpriteName(string spriteName)
        {
            _spriteName = spriteName;
            InnerSetSpriteName();
        }

        private void InnerSetSpriteName()
        {
            if (!IsLoaded)
            {
                return;
            }

            if (string.IsNullOrEmpty(_spriteName))
            {
                return;
            }

            if (_spriteRenderer)
            {
                // The sprite is assigned in the async callback, so it appears some time after the
                // call; each call starts a new load.
                GameBase.Locator.ResourceManager.LoadSpriteAsync(_spriteName, (spriteName, spriteRes) =>
                {
                    _spriteRenderer.sprite = spriteRes;
                });
            }
        }
    }
}
