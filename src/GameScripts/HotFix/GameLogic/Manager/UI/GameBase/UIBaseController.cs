/*
 * Base for UI controllers that own a view GameObject, usually loaded from the object pool. Root,
 * anchors, position, active flag and sibling index may be set before the view exists: each setter
 * stores the value, and its Inner method applies it only once loaded. OnPrefabLoaded replays all
 * of them, then runs Inited, any pending loaded callback and AddListeners, in that order. Dispose
 * marks the controller, runs OnUnload, drops event listeners, disposes child widgets, unregisters
 * red dots and returns the view to the pool. A view that arrives after disposal is released at
 * once.
 */
using System;
using System.Collections.Generic;
using GameScripts.GameFunc;
using GameScripts.UI.UICommon;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UIBaseController:IDisposable
    {
        public bool IsLoaded => _viewObj != null;

        /// <summary>
        /// With an empty path ReleaseGameObject skips the pool, as for controllers built over an
        /// existing view.
        /// </summary>
        protected string _prefabPath = "";
        protected GameObject _viewObj;
        protected RectTransform _rectTransform;
        protected Transform _root;
        protected List<object> _arguments;
        protected List<UIWidgetController> _widgetList;
        protected readonly EventGroup _eventGroup = new EventGroup();

        protected bool _isDisposed;
        protected bool _isSafeArea;

        protected bool _isActive = true;
        /// <summary>
        /// -1 means no sibling index was requested, so the view keeps its place.
        /// </summary>
        protected int _siblingsIndex = -1;
        /// <summary>
        /// The anchor and position fields are nullable so that "not set" differs from a zero
        /// vector.
        /// </summary>
        protected Vector2? _position;
        protected Vector2? _anchorMin;
        protected Vector2? _anchorMax;
        /// <summary>
        /// Held until the view loads, then cleared after one call.
        /// </summary>
        Action _loadedAction;
        /// <summary>
        /// Live red dots keyed by name, unlike RedDotRootDic, which only records where a dot would
        /// go.
        /// </summary>
        private Dictionary<string, UIRedDotController> _redDotDic = new();

        public Transform Root
        {
            get => _root;
            set
            {
                _root = value;
                InnerSetRoot();
            }
        }

        public bool IsActive
        {
            get => _isActive;
            set
            {
                _isActive = value;
                InnerSetActive();
            }
        }

        public int SiblingsIndex
        {
            get => _siblingsIndex;
            set
            {
                _siblingsIndex = value;
                InnerSetSibling();
            }
        }

        public Vector2 Position
        {
            get
            {
                // With no stored position this reads the view's current anchoredPosition, which
                // needs the view loaded.
                if (_position == null)
                {
                    return _rectTransform.anchoredPosition;
                }

                return _position.Value;
            }
            set
            {
                _position = value;
                InnerSetPosition();
            }
        }

        public void SetAnchor(Vector2 anchorMin,Vector2 anchorMax)
        {
            _anchorMin = anchorMin;
            _anchorMax = anchorMax;
            InnerSetAnchor();
        }

        public void SetAnchorCenter()
        {
            SetAnchor(Vector2.one*0.5f,Vector2.one*0.5f);
        }

        private void InnerSetSibling()
        {
            if (!IsLoaded)
            {
                return;
            }
            // Negative indexes are ignored, so the default of -1 leaves the order unchanged.
            if (_siblingsIndex < 0)
            {
                return;
            }

            _viewObj.transform.SetSiblingIndex(_siblingsIndex);
        }

        private void InnerSetPosition()
        {
            if (!IsLoaded)
            {
                return;
            }
            if (_position == null)
            {
                return;
            }

            _rectTransform.anchoredPosition = _position.Value;
        }
        
        private void InnerSetAnchor()
        {
            if (!IsLoaded)
            {
                return;
            }
            if (_anchorMin == null || _anchorMax == null)
            {
                return;
            }

            _rectTransform.anchorMin = _anchorMin.Value;
            _rectTransform.anchorMax = _anchorMax.Value;
        }

        private void InnerSetRoot()
        {
            if (!IsLoaded)
            {
                return;
            }

            if (_root == null)
            {
                return;
            }
            // Passing false keeps the view's local layout values relative to the new parent.
            _viewObj.transform.SetParent(_root,false);
        }
        
        
        protected UIBaseController()
        {
        }
        
        /// <summary>
        /// Init runs before LoadPrefab so subclasses can set _prefabPath. Because this is a virtual
        /// call from the base constructor, it runs before any derived constructor body.
        /// </summary>
        protected UIBaseController(List<object> arguments)
        {
            _arguments = arguments;
            Init();
            LoadPrefab();
        }

        /// <summary>
        /// Wraps a view that already exists: no Init call and no pool load.
        /// </summary>
        protected UIBaseController(GameObject viewObj,List<object> arguments)
        {
            _arguments = arguments;
            OnPrefabLoaded(viewObj);
        }

        private void LoadPrefab()
        {
            // The pool may answer at once or later; OnPrefabLoaded handles both cases.
            GameBase.Locator.GameObjectPool.LoadGameObject(_prefabPath,OnPrefabLoaded);
        }
        private void OnPrefabLoaded(GameObject viewObj)
        {
            _viewObj = viewObj;
            _rectTransform = _viewObj.GetComponent<RectTransform>();
            // Dispose may have run while the load was pending; the view then goes back to the pool
            // and no hooks run.
            if (_isDisposed)
            {
                ReleaseGameObject();
                _viewObj = null;
                return;
            }
            // Replays values stored while unloaded, in the order root, anchor, position, active,
            // sibling.
            InnerSetRoot();
            InnerSetAnchor();
            InnerSetPosition();
            InnerSetActive();
            InnerSetSibling();
            // Inited comes before AddListeners, so subclass state exists before any event is
            // delivered.
            Inited();
            LoadedActionInvoke();
            AddListeners();
        }

        public void SetLoadedAction(Action loadedAction)
        {
            _loadedAction = loadedAction;
            // Fires at once if the view is already loaded; otherwise OnPrefabLoaded fires it.
            LoadedActionInvoke();
        }

        private void LoadedActionInvoke()
        {
            if (!IsLoaded)
            {
                return;
            }
            if (_loadedAction == null)
            {
                return;
            }

            // Clearing after the call means each SetLoadedAction fires at most once.
            _loadedAction?.Invoke();
            _loadedAction = null;
        }
        
        protected virtual void Init()
        {
        }
        protected virtual void Inited()
        {
        }

        protected virtual void AddListeners()
        {
        }

        protected virtual void OnUnload()
        {
        }

        private void ReleaseGameObject()
        {
            if (!string.IsNullOrEmpty(_prefabPath))
            {
                GameBase.Locator.GameObjectPool.ReleaseGameObject(_prefabPath,_viewObj);
            }
        }
        public void Dispose()
        {
            // Set first so that a load finishing later is released instead of initialised.
            _isDisposed = true;
            OnUnload();
            _eventGroup.RemoveAllListener();
            RemoveAllWidget();
            RemoveAllRedDot();
            ReleaseGameObject();
            _viewObj = null;
        }

        public void AddWidget(UIWidgetController widget)
        {
            _widgetList ??= new List<UIWidgetController>();
            _widgetList.Add(widget);
        }
        /// <summary>
        /// Disposes and removes the first matching widget. It logs an error only when the list is
        /// non-empty and lacks the widget; a null or empty list returns silently.
        /// </summary>
        public void RemoveWidget(UIWidgetController widget)
        {
            if (_widgetList==null)
            {
                return;
            }
            if (_widgetList.Count==0)
            {
                return;
            }

            var idx = _widgetList.IndexOf(widget);
            if (idx!=-1)
            {
                _widgetList[idx].Dispose();
                _widgetList.RemoveAt(idx);
                return;
            }
            Debug.LogError("Widget not found.");
        }

        public void RemoveAllWidget()
        {
            if (_widgetList==null)
            {
                return;
            }

            foreach (var item in _widgetList)
            {
                item.Dispose();
            }

            // Nulling the list lets AddWidget create a fresh one on the next add.
            _widgetList = null;
        }
        
        private void InnerSetActive()
        {
            if (!IsLoaded)
            {
                return;
            }

            _viewObj.SetActive(_isActive);
        }

        /// <summary>
        /// Maps a red-dot name to the parent and offset used when that dot is shown.
        /// </summary>
        protected Dictionary<string,(Transform,Vector2)> RedDotRootDic = new();
        public void RecordRedDotRoot(string name,Transform root,Vector2 offset)
        {
            RedDotRootDic[name] = (root, offset);
        }

        public void RecordRedDotRoot(string name,string key,Transform root,Vector2 offset)
        {
            // Builds the key name_key; RemoveAllRedDot splits on the underscore to recover the two
            // parts.
            RecordRedDotRoot(name+"_"+key, root, offset);
        }
        public void SetRedDotVisible(string name, bool isVisible)
        {
            if(!IsLoaded)
            {
                Debug.LogError("UIBaseController SetRedDotVisible not loaded.");
                return;
            }
            // A dot is created only when shown, when none exists yet, and when a root was
            // recorded; otherwise showing does nothing.
            if(isVisible && !_redDotDic.ContainsKey(name)  && RedDotRootDic.ContainsKey(name))
            {
                var item = new UIRedDotController(null);
                var (root,offset) = RedDotRootDic[name];
                // The dot applies Root and Position itself once its own view loads.
                item.Root = root;
                item.Position = offset;
                _redDotDic.Add(name, item);
            }

            if(!isVisible && _redDotDic.ContainsKey(name))
            {
                _redDotDic[name].Dispose();
                _redDotDic.Remove(name);
            }
        }

        protected void RemoveAllRedDot()
        {
            // Keys are copied first because the loop below calls out while the dictionary is still
            // held.
            List<string> keyList = new List<string>();
            foreach(KeyValuePair<string, UIRedDotController> kvp in _redDotDic)
            {
                keyList.Add(kvp.Key);
            }

            foreach(var key in keyList)
            {
                // E.g. "mail_3" unregisters with "mail" and "3"; for "a_b_c" only "a" and "b" are
                // passed.
                var arr = key.Split("_");
                if(arr.Length>1)
                {
                    GameBase.Locator.RedDotManager.UnRegister(arr[0],arr[1],this);
                }
                else
                {
                    GameBase.Locator.RedDotManager.UnRegister(arr[0],this);
                }
                
            }
            _redDotDic.Clear();
        }

    }
}
