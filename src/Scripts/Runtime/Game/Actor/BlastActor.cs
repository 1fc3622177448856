/*
 * A blast built from two pooled objects: the outer Bullet prefab and an image prefab named by
 * BlastPrefabName, attached as its child. The image load starts only when the name is set and the
 * outer object is loaded, whichever happens last, and it starts at most once. The image then grows
 * from zero to full scale over one second, takes the current Width and is sorted with bullets.
 * OnUnload returns the image to the pool.
 */
using DG.Tweening;
using GameScripts.Enum;
using UnityEngine;

namespace GameScripts.GameActor
{
    public class BlastActor : BaseActor
    {
        private bool _isLoadObject;
        private GameObject _imgObject;
        private SpriteRenderer _spriteRenderer;
        private string _blastPrefabName;

        private float _width;

        public float Width
        {
            get => _width;
            set
            {
                _width = value;
                InnerSetWidth();
            }
        }

        public string BlastPrefabName
        {
            get => _blastPrefabName;
            set
            {
                _blastPrefabName = value;
                LoadImgPrefab();
            }
        }

        protected override void Init()
        {
            // Parent is set before any object exists, so here it is only cached and is applied
            // when the outer prefab arrives.
            Parent = GameBase.Locator.GameManager.GetEnemyRoot();
            PrefabPath = "Bullet";
        }

        protected override void Inited()
        {
            LoadImgPrefab();
        }

        private void LoadImgPrefab()
        {
            if (string.IsNullOrEmpty(_blastPrefabName))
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
            GameBase.Locator.GameObjectPool.LoadGameObject(BlastPrefabName, OnPrefabLoaded);
        }

        private void OnPrefabLoaded(GameObject go)
        {
            // If the outer object was released while the image was loading, the image goes
            // straight back to the pool.
            if (!IsLoaded)
            {
                GameBase.Locator.GameObjectPool.ReleaseGameObject(BlastPrefabName, go);
                return;
            }

            _imgObject = go;

            _imgObject.transform.parent = Transform;
            _imgObject.transform.localPosition = Vector3.zero;
            _imgObject.transform.localRotation = Quaternion.identity;
            _imgObject.transform.localScale = new Vector3(0,0,0);
            PlayScaleAnimation();

            _spriteRenderer = _imgObject.GetComponent<SpriteRenderer>();

            InnerSetWidth();
            GameUtils.SetSpriteRendererSorting(go, "BattleEntity", (int)SORTING_SORT.Bullet);
        }

        private void PlayScaleAnimation()
        {
            _imgObject.transform.DOScale(Vector3.one, 1f);
        }

        protected override void OnUnload()
        {
            if (_imgObject != null)
            {
                GameBase.Locator.GameObjectPool.ReleaseGameObject(BlastPrefabName, _imgObject);
                _imgObject = null;
            }
        }

        //子弹长度修改
        private void InnerSetWidth()
        {
            if (_spriteRenderer == null)
            {
                return;
            }

            // Only the width follows Width; the height keeps the sprite renderer's current size.y.
            _spriteRenderer.size = new Vector2(Width, _spriteRenderer.size.y);
        }
    }
}
