/*
 * Pools prefab instances by prefab path. Each prefab is loaded once, asynchronously, through
 * Locator.ResourceManager, and released instances are reused. LoadGameObject is the public entry:
 * it either hands out an instance at once or queues the callback until the prefab load finishes.
 * GetGameObject then reuses a free container or instantiates a new one. For each path,
 * _containerListDic holds every instance ever made, while _lookup holds only the ones currently
 * handed out; ReleaseGameObject relies on this to ignore objects it has not handed out.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameBase
{
    public class GameObjectPool
    {
        /// <summary>
        /// Scene object that released non-UI instances are parented under; it stays null until Init
        /// runs.
        /// </summary>
        private Transform _poolRoot;
        
        public void Init()
        {
            // Init needs an object named "GameObjectPool" in the loaded scene; DontDestroyOnLoad
            // keeps it, and any instance parented under it, alive across scene loads.
            _poolRoot = GameObject.Find("GameObjectPool").transform;
            Object.DontDestroyOnLoad(_poolRoot.gameObject);
        }
        
        /// <summary>
        /// 初始化预制体
        /// </summary>
        private GameObject InitGameObject(string prefabPath)
        {
            // Does real work only when the prefab for this path is already cached; otherwise it
            // logs and returns null, and LoadGameObject passes that null on to its callback.
            if (_prefabDic.ContainsKey(prefabPath))
            {
                // Both per-path collections are created the first time an instance of that path is
                // made.
                if(_containerListDic.ContainsKey(prefabPath) == false)
                {
                    var list = new List<GameObjectPoolContainer>();
                    _containerListDic.Add(prefabPath, list);
                }

                if(_lookup.ContainsKey(prefabPath) == false)
                {
                    var dic = new Dictionary<GameObject, GameObjectPoolContainer>();
                    _lookup.Add(prefabPath, dic);
                }
            
                var newGo = Object.Instantiate(_prefabDic[prefabPath]);  
                // The new instance starts out marked used and is entered in _lookup, because it
                // goes straight to the caller.
                var container = new GameObjectPoolContainer
                {
                    Go = newGo,
                    IsUsed = true
                };
            
                _containerListDic[prefabPath].Add(container);
                _lookup[prefabPath].Add(newGo, container);
            
                return newGo;
            }
            
            Debug.LogError("GameObjectPool InitGameObject 没有找到预制体");
            return null;
        }
        
        /// <summary>
        /// 从池中得到物体
        /// </summary>
        private GameObject GetGameObject(string prefabPath)
        {
            if (_containerListDic.ContainsKey(prefabPath) && _lookup.ContainsKey(prefabPath))
            {
                // A linear scan for the first released container; if none is free, control falls
                // through to instantiating a new one.
                var container = _containerListDic[prefabPath].Find(container => !container.IsUsed);
                if (container != null)
                {
                    container.IsUsed = true;
                    container.Go.SetActive(true);
                    // Re-adding the object to _lookup undoes the removal done in
                    // ReleaseGameObject, so the object can be released again later.
                    _lookup[prefabPath].Add(container.Go, container);
                    return container.Go;
                }
            }
            //没找到则初始化
            return InitGameObject(prefabPath);
        }
        
         /// <summary>
        /// 加载预制体
        /// </summary>
        public void LoadGameObject(string prefabPath, System.Action<GameObject> onPrefabLoaded)
        {
            // If the prefab is cached, the callback runs synchronously before this method returns.
            if (_prefabDic.ContainsKey(prefabPath))
            {
                onPrefabLoaded(GetGameObject(prefabPath));
                return;
            }
            else
            {
                // The first request for an uncached path creates the queue and goes on to start
                // the load; later requests only join the queue and return, so each path is loaded
                // once however many callers wait.
                if (!_loadedAction.ContainsKey(prefabPath))
                {
                    _loadedAction[prefabPath] = new List<System.Action<GameObject>>();
                    _loadedAction[prefabPath].Add(onPrefabLoaded);
                }
                else
                {
                    _loadedAction[prefabPath].Add(onPrefabLoaded);
                    return;
                }
            }
            
            Locator.ResourceManager.LoadPrefabAsync(prefabPath, go =>
            {
                if (!_prefabDic.ContainsKey(prefabPath))
                {
                    _prefabDic.Add(prefabPath, go);
                }
                // Each queued callback gets its own instance, in request order.
                foreach (var action in _loadedAction[prefabPath])
                {
                    action(GetGameObject(prefabPath));
                }

                // Removing the queue lets later calls for this path take the cached branch.
                _loadedAction.Remove(prefabPath);
            });
        }
        
        /// <summary>
        /// 释放物体
        /// </summary>
        public void ReleaseGameObject(string prefabPath, GameObject go)
        {
            // Any object not currently handed out for this path, including one released a second
            // time, is ignored.
            if (_containerListDic.ContainsKey(prefabPath) && _lookup.ContainsKey(prefabPath) && _lookup[prefabPath].ContainsKey(go))
            {
                var container = _lookup[prefabPath][go];
                container.IsUsed = false;
                container.Go.SetActive(false);
                // Objects with a RectTransform stay under their current parent; only other objects
                // move under _poolRoot.
                if (container.Go.GetComponent<RectTransform>() == null)
                {
                    container.Go.transform.SetParent(_poolRoot);
                }
                _lookup[prefabPath].Remove(go);
            }
        }
        

        private Dictionary<string, GameObject> _prefabDic = new Dictionary<string, GameObject>();
        
        private Dictionary<string, List<GameObjectPoolContainer>> _containerListDic = new Dictionary<string, List<GameObjectPoolContainer>>();
        
        private Dictionary<string, Dictionary<GameObject, GameObjectPoolContainer>> _lookup = new Dictionary<string, Dictionary<GameObject, GameObjectPoolContainer>>();

        private Dictionary<string, List<System.Action<GameObject>>> _loadedAction = new Dictionary<string, List<System.Action<GameObject>>>();
    }
}
