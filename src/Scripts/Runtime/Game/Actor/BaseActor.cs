/*
 * Wraps a pooled GameObject that loads asynchronously. Position, rotation, scale, parent, name and
 * sorting are stored in fields first and pushed onto the object only once it exists, so callers
 * can set them before loading finishes; OnPrefabLoaded then applies all of them. Subclasses choose
 * the prefab in Init, which runs before loading starts, and set up children in Inited, which runs
 * after the cached values are applied. Dispose returns the object to the pool, and a load that
 * completes after disposal is released right away.
 */
using System;
using UnityEngine;

namespace GameScripts.GameActor
{
    public class BaseActor : IDisposable
    {
        /// <summary>
        /// A subclass that sets this in Init overrides any path passed to the constructor, because
        /// Init runs after that assignment.
        /// </summary>
        protected string PrefabPath = "";
        public GameObject ActorObject;
        public bool IsLoaded => ActorObject!=null;
        public bool IsDisposed => _isDisposed;
        public Transform Transform
        {
            get
            {
                if(IsLoaded){
                    return ActorObject.transform;
                }
                return null;
            }
        }
        public Vector3 Scale
        {
            get => _scale;
            set
            {
                _scale = value;
                InnerSetScale();
            }
        }
        public Transform Parent
        {
            get => _parent;
            set
            {
                // Changing the parent reapplies scale, position and rotation, because they are
                // stored as local values and mean something different under the new parent.
                _parent = value;
                InnerSetParent();
                InnerSetScale();
                InnerSetPosition();
                InnerSetRotation();
            }
        }
        public Vector3 Position
        {
            get => _position;
            set
            {
                _position = value;
                InnerSetPosition();
            }
        }
        public Vector3 Rotation
        {
            get => _rotation;
            set
            {
                _rotation = value;
                InnerSetRotation();
            }
        }
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                InnerSetName();
            }
        }
        public string SortLayer
        {
            get => _sortLayer;
            set
            {
                _sortLayer = value;
                InnerSetSort();
            }
        }
        public int SortOrder
        {
            get => _sortOrder;
            set
            {
                _sortOrder = value;
                InnerSetSort();
            }
        }
        private Vector3 _position = Vector3.zero;
        private Vector3 _rotation = Vector3.zero;
        private Vector3 _scale = Vector3.one;
        private Transform _parent;
        private Action _onActorLoaded;
        private string _name = "";
        private string _sortLayer = "Default";
        private int _sortOrder;
        protected bool _isDisposed;

        public BaseActor(string prefabPath)
        {
            PrefabPath = prefabPath;
            Init();
            LoadPrefab();
        }
        public BaseActor()
        {
            Init();
            LoadPrefab();
        }

        /// <summary>
        /// Wraps an existing GameObject directly with no pool load. A null object falls back to
        /// loading PrefabPath.
        /// </summary>
        public BaseActor(GameObject go)
        {
            Init();
            if(go != null){
                OnPrefabLoaded(go);
            }else{
                LoadPrefab();
            }
        }

        private void LoadPrefab()
        {
            GameBase.Locator.GameObjectPool.LoadGameObject(PrefabPath, OnPrefabLoaded);
        }

        private void OnPrefabLoaded(GameObject go)
        {
            // ActorObject is set before the disposed check so that ReleaseGameObject can hand this
            // late-arriving object back to the pool.
            ActorObject = go;
            if (_isDisposed)
            {
                ReleaseGameObject();
                return;
            }

            // The parent is applied first so that the local scale, position and rotation that
            // follow are relative to it.
            InnerSetParent();
            InnerSetScale();
            InnerSetPosition();
            InnerSetRotation();
            InnerSetName();
            InnerSetSort();
            Inited();   
            _onActorLoaded?.Invoke();
        }

        private void InnerSetParent()
        {
            if (!IsLoaded)
            {
                return;
            }

            // A null parent is skipped, so setting Parent to null leaves the object where it
            // already is in the hierarchy.
            if (Parent == null)
            {
                return;
            }

            ActorObject.transform.SetParent(Parent);
        }

        private void InnerSetPosition()
        {
            if (!IsLoaded)
            {
                return;
            }
            ActorObject.transform.localPosition = Position;
        }

        private void InnerSetRotation()
        {
            if (!IsLoaded)
            {
                return;
            }
            ActorObject.transform.localEulerAngles = Rotation;
        }

        private void InnerSetScale()
        {
            if (!IsLoaded)
            {
                return;
            }
            ActorObject.transform.localScale = Scale;
        }

        private void InnerSetName()
        {
            if (!IsLoaded)
            {
                return;
            }

            if (string.IsNullOrEmpty(Name))
            {
                return;
            }

            ActorObject.name = Name;
        }

        protected virtual void InnerSetSort()
        {
            if (!IsLoaded)
            {
                return;
            }

            // Only values that differ from the defaults are pushed. They go only to
            // SpriteRenderers on the root object itself, not to its children.
            if (_sortLayer != "Default")
            {
                var renderers = ActorObject.GetComponents<SpriteRenderer>();
                foreach (var spriteRenderer in renderers)
                {
                    spriteRenderer.sortingLayerName = _sortLayer;
                }
            }
            if (_sortOrder != 0)
            {
                var renderers = ActorObject.GetComponents<SpriteRenderer>();
                foreach (var spriteRenderer in renderers)
                {
                    spriteRenderer.sortingOrder = _sortOrder;
                }
            }
        }

        protected virtual void Init(){}
        protected virtual void Inited(){}
        protected virtual void OnUnload(){}

        /// <summary>
        /// If the object is already loaded, the action runs at once. Otherwise it is stored and
        /// fired after the load, and a second call before loading replaces the first action.
        /// </summary>
        public void SetOnActorLoaded(Action action)
        {
            if(IsLoaded){
                action.Invoke();
                return;
            }
            _onActorLoaded = action;
        }

        private void ReleaseGameObject()
        {
            if (ActorObject!=null)
            {
                GameBase.Locator.GameObjectPool.ReleaseGameObject(PrefabPath, ActorObject);
                ActorObject = null;
            }
        }
        /// <summary>
        /// Setting the flag first lets OnPrefabLoaded discard an object that is still loading.
        /// OnUnload runs while ActorObject is still assigned.
        /// </summary>
        public void Dispose()
        {
            _isDisposed = true;
            OnUnload();
            ReleaseGameObject();
        }
    }
}
