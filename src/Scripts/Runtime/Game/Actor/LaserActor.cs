/*
 * Shows a laser as a pooled image object under a shell prefab in the enemy root, and stretches its
 * sprite height to Length. The image is requested once LaserPrefabName is set and the shell is
 * loaded. Length may be set at any time and is applied as soon as the image's SpriteRenderer is
 * known. The image goes back to the pool on unload, or right away if it arrives after unloading.
 */
using GameScripts.Enum;
using UnityEngine;

namespace GameScripts.GameActor
{
    public class LaserActor : BaseActor
    {
        /// <summary>
        /// Set when the pool request is made, so only one image is requested per actor.
        /// </summary>
        private bool _isLoadObject;
        private GameObject _imgObject;
        private SpriteRenderer _spriteRenderer;

        private string _laserPrefabName;

        private float _length;

        public float Length
        {
            get => _length;
            set
            {
                _length = value;
                InnerSetLength();
            }
        }

        public string LaserPrefabName
        {
            get => _laserPrefabName;
            set
            {
                _laserPrefabName = value;
                LoadImgPrefab();
            }
        }

        protected override void Init()
        {
            Parent = GameBase.Locator.GameManager.GetEnemyRoot();
            PrefabPath = "Bullet";
        }

        protected override void Inited()
        {
            LoadImgPrefab();
        }

        private void LoadImgPrefab()
        {
            if (string.IsNullOrEmpty(_laserPrefabName))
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
            GameBase.Locator.GameObjectPool.LoadGameObject(LaserPrefabName, OnPrefabLoaded);
        }

        private void OnPrefabLoaded(GameObject go)
        {
            // The shell was unloaded while the pool request was pending, so the image is returned
            // instead of attached.
            if (!IsLoaded)
            {
                GameBase.Locator.GameObjectPool.ReleaseGameObject(LaserPrefabName, go);
                return;
            }

            _imgObject = go;
            _imgObject.transform.parent = Transform;
            _imgObject.transform.localPosition = Vector3.zero;
            _imgObject.transform.localRotation = Quaternion.identity;
            // Attached at the shell's origin with identity rotation and unit scale, so only Length
            // changes its shape.
            _imgObject.transform.localScale = new Vector3(1, 1, 1);
            _spriteRenderer = _imgObject.GetComponent<SpriteRenderer>();
            InnerSetLength();
            GameUtils.SetSpriteRendererSorting(go, "BattleEntity", (int)SORTING_SORT.Bullet);
        }

        protected override void OnUnload()
        {
            if (_imgObject != null)
            {
                GameBase.Locator.GameObjectPool.ReleaseGameObject(LaserPrefabName, _imgObject);
                _imgObject = null;
            }
        }

        private void InnerSetLength()
        {
            // Before the image arrives the length is only stored; OnPrefabLoaded applies it.
            if (_spriteRenderer == null)
            {
                return;
            }

            // Keeps the width and sets the height, e.g. Length 4 gives a size of (width, 4). Unity
            // draws this size only in Sliced or Tiled draw mode.
            _spriteRenderer.size = new Vector2(_spriteRenderer.size.x, _length);
        }
    }
}
