/*
 * Shows a bullet as a pooled image object parented under a shell prefab in the enemy root. The
 * image is requested from the pool by BulletPrefabName once the name is set and the shell is
 * loaded, whichever comes last. The image goes back to the pool on unload, or as soon as it
 * arrives if the actor was already disposed.
 */
using GameScripts.Enum;
using UnityEngine;

namespace GameScripts.GameActor
{
    public class BulletActor : BaseActor
    {
        /// <summary>
        /// Set when the pool request is made, so a later name assignment or load does not request a
        /// second image.
        /// </summary>
        private bool _isLoadObject;
        private GameObject _imgObject;
        private string _bulletPrefabName;

        public string BulletPrefabName
        {
            get => _bulletPrefabName;
            set
            {
                _bulletPrefabName = value;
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
            if (string.IsNullOrEmpty(_bulletPrefabName))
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
            GameBase.Locator.GameObjectPool.LoadGameObject(BulletPrefabName, OnPrefabLoaded);
        }

        private void OnPrefabLoaded(GameObject go)
        {
            _imgObject = go;
            _imgObject.transform.parent = Transform;
            _imgObject.transform.localPosition = Vector3.zero;
            _imgObject.transform.localRotation = Quaternion.identity;
            GameUtils.SetSpriteRendererSorting(go, "BattleEntity", (int)SORTING_SORT.Bullet);
            // The pool callback may arrive after Dispose; the image is then handed straight back
            // instead of being kept.
            if (_isDisposed)
            {
                ReleaseImgObject();
            }
        }

        private void ReleaseImgObject()
        {
            if (_imgObject != null)
            {
                // Released under the current BulletPrefabName, so the name is expected to be the
                // same one used for loading.
                GameBase.Locator.GameObjectPool.ReleaseGameObject(BulletPrefabName, _imgObject);
                _imgObject = null;
            }
        }

        protected override void OnUnload()
        {
            ReleaseImgObject();
        }
    }
}
