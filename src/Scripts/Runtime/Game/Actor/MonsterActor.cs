/*
 * Shows a monster as a pooled image object under a shell prefab in the enemy root. It controls the
 * monster's look: scale, vertical flip, animator states, a red hit flash, a shrink on death and
 * floating damage numbers. Setters store their values and call guarded helpers, so values set
 * before the image arrives are applied by OnPrefabLoaded. The image is requested once
 * MonsterPrefabName is set and the shell is loaded. On unload, running tweens are killed and the
 * image is returned to the pool.
 */
using DG.Tweening;
using GameScripts.Enum;
using GameScripts.GameFunc;
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 怪物
    /// </summary>
    public class MonsterActor : BaseActor
    {
        /// <summary>
        /// Applied to the image object, not to the shell; the default is unit scale.
        /// </summary>
        private Vector3 _monsterScale = Vector3.one;
        /// <summary>
        /// Set when the pool request is made, so at most one image is requested per actor.
        /// </summary>
        private bool _isLoadObject;
        private bool _isFlipY;
        private GameObject _imgObject;
        private string _monsterPrefabName;
        private SpriteRenderer _spriteRenderer;
        private Animator _animator;
        private Tweener _damageTweener;
        private Tweener _deadTweener;

        /// <summary>
        /// Combined with a state name to pick the animator clip through
        /// MonsterFunc.GetMonsterAnimationName.
        /// </summary>
        public int MonsterId { get; set; }
        /// <summary>
        /// Only stored here; Inited passes its current value back through SetHpText.
        /// </summary>
        public int HpValue { get; set; }


        public string MonsterPrefabName
        {
            get => _monsterPrefabName;
            set
            {
                _monsterPrefabName = value;
                LoadImgPrefab();
            }
        }

        public bool IsFlipY
        {
            get => _isFlipY;
            set
            {
                _isFlipY = value;
                InnerSetFlipY();
            }
        }

        protected override void Init()
        {
            Parent = GameBase.Locator.GameManager.GetEnemyRoot();
            PrefabPath = "Monster";
        }

        protected override void Inited()
        {
            LoadImgPrefab();
            SetHpText(HpValue);
        }

        public void SetHpText(int hp)
        {
            HpValue = hp;
        }

        private void LoadImgPrefab()
        {
            if (string.IsNullOrEmpty(_monsterPrefabName))
            {
                return;
            }

            if (!IsLoaded)
            {
                return;
            }

            if (_isLoadObject)
            {
                return;
            }

            _isLoadObject = true;
            GameBase.Locator.GameObjectPool.LoadGameObject(MonsterPrefabName, OnPrefabLoaded);
        }

        private void OnPrefabLoaded(GameObject go)
        {
            // The shell was unloaded while the request was pending, so the image goes straight
            // back to the pool.
            if (!IsLoaded)
            {
                GameBase.Locator.GameObjectPool.ReleaseGameObject(MonsterPrefabName, go);
                return;
            }

            _imgObject = go;
            _imgObject.transform.parent = Transform;
            _imgObject.transform.localPosition = Vector3.zero;
            // Scale and flip set earlier are applied now that the image and its SpriteRenderer
            // exist.
            InnerSetMonsterScale();
            _spriteRenderer = _imgObject.GetComponent<SpriteRenderer>();
            _animator = _imgObject.GetComponent<Animator>();
            InnerSetFlipY();
            // Every monster starts in the walk state once its image is attached.
            PlayAnimation("walk");
            GameUtils.SetSpriteRendererSorting(go, "BattleEntity", (int)SORTING_SORT.Monster);
        }

        /// <summary>
        /// 设置怪物大小
        /// </summary>
        public void SetMonsterScale(Vector3 scale)
        {
            _monsterScale = scale;
            InnerSetMonsterScale();
        }

        private void InnerSetMonsterScale()
        {
            if (!_imgObject)
            {
                return;
            }

            if (_imgObject)
            {
                _imgObject.transform.localScale = _monsterScale;
            }
        }

        private void InnerSetFlipY()
        {
            if (!_spriteRenderer)
            {
                return;
            }

            // Flips only the sprite drawing, not the transform.
            _spriteRenderer.flipY = _isFlipY;
        }

        public void PlayAnimation(string state)
        {
            if (!_imgObject)
            {
                return;
            }

            if (!_animator)
            {
                return;
            }

            // Death is shown by shrinking the image to zero over 0.5 instead of playing an
            // animator clip, but it still needs an Animator to reach this branch.
            if (state == "dead")
            {
                _deadTweener = _imgObject.transform.DOScale(Vector3.zero, 0.5f);
                return;
            }

            // Any other state is mapped to a clip name from MonsterId and the state.
            var animName = MonsterFunc.GetMonsterAnimationName(MonsterId, state);
            _animator.Play(animName);
        }

        public void OnTakeDamageAnimation()
        {
            if (!_spriteRenderer)
            {
                return;
            }

            // Tints red over 0.1, then back to white over 0.1. Only the red tween is kept so
            // unload can kill it.
            _damageTweener = _spriteRenderer.DOColor(Color.red, 0.1f).OnComplete(() =>
            {
                _spriteRenderer.DOColor(Color.white, 0.1f);
            });
        }

        /// <summary>
        /// 显示伤害值
        /// </summary>
        public void ShowDamageValue(int value, bool isCrit = false)
        {
            // The damage actor is not kept; it runs its own float tween and disposes itself.
            var actor = new MonsterDamageActor();
            // Converts the monster's world position to a point on the battle UI canvas, since the
            // number lives under the battle UI root.
            actor.Position = GameUtils.WorldToScreenPoint(GameBase.Locator.UIManager.BattleUICanvasRect, Position);
            actor.DamageValue = value;
            actor.IsCrit = isCrit;
        }

        protected override void OnUnload()
        {
            if (_damageTweener != null)
            {
                _damageTweener.Kill();
                _damageTweener = null;
                // Killing the flash midway could leave the sprite red, so the colour is reset
                // before the image returns to the pool.
                _spriteRenderer.color = Color.white;
            }

            if (_deadTweener != null)
            {
                _deadTweener.Kill();
                _deadTweener = null;
            }

            if (_imgObject != null)
            {
                GameBase.Locator.GameObjectPool.ReleaseGameObject(MonsterPrefabName, _imgObject);
                _imgObject = null;
            }
        }
    }
}
