// Stand-in only (Unity's player loop is not available here): the host runs the frames through it.
// RunFrame: Time advances, Start for behaviours not started yet, Update for every active and enabled
// MonoBehaviour, the AfterUpdate event, the destroys Destroy() asked for, then one-frame Input is cleared.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // Every parentless object, prefab assets included (they are filtered out of Roots).
        internal static readonly List<Transform> s_roots = new List<Transform>();
        private static readonly List<Object> s_toDestroy = new List<Object>();

        public static event Action AfterUpdate;

        public static IEnumerable<GameObject> Roots
        {
            get
            {
                foreach (Transform root in SceneRoots)
                    yield return root._gameObject;
            }
        }

        internal static List<Transform> SceneRoots
        {
            get
            {
                var roots = new List<Transform>();
                foreach (Transform root in s_roots)
                {
                    if (!root._gameObject._isAsset && !root._gameObject._destroyed)
                        roots.Add(root);
                }
                return roots;
            }
        }

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> behaviours = ActiveBehaviours();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb._started && !mb._destroyed && mb.isActiveAndEnabled)
                {
                    mb._started = true;
                    mb.SendMessageInternal("Start");
                }
            }
            // Only Start and Update are sent each frame. Unity also runs FixedUpdate, LateUpdate
            // and coroutines, and this stub has none of them.
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb._started && !mb._destroyed && mb.isActiveAndEnabled)
                    mb.SendMessageInternal("Update");
            }
            if (AfterUpdate != null)
            {
                // The loads and tweens run from Unity's Update too: an exception is logged and the frame goes on.
                foreach (Action handler in AfterUpdate.GetInvocationList())
                {
                    try
                    {
                        handler();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }

            Object[] toDestroy = s_toDestroy.ToArray();
            s_toDestroy.Clear();
            foreach (Object obj in toDestroy)
                DestroyNow(obj);
            Input.EndFrame();
        }

        // Destroys every object (scene and prefab assets) and resets Time and Input, for a new game.
        public static void Reset()
        {
            foreach (Transform root in s_roots.ToArray())
                DestroyNow(root._gameObject);
            s_roots.Clear();
            s_toDestroy.Clear();
            Time.deltaTime = 0f;
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.Reset();
        }

        // Enabled behaviours of active scene objects, in hierarchy order.
        private static List<MonoBehaviour> ActiveBehaviours()
        {
            var result = new List<MonoBehaviour>();
            foreach (Transform root in SceneRoots)
                CollectActive(root, result);
            return result;
        }

        private static void CollectActive(Transform t, List<MonoBehaviour> result)
        {
            if (!t._gameObject._activeSelf)
                return;
            foreach (Component c in t._gameObject._components)
            {
                if (c is MonoBehaviour mb && mb.enabled)
                    result.Add(mb);
            }
            foreach (Transform child in t._children)
                CollectActive(child, result);
        }

        internal static void ScheduleDestroy(Object obj)
        {
            s_toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
                return;
            if (obj is GameObject go)
            {
                // Only OnDestroy is sent here. Unity sends OnDisable to enabled behaviours before
                // their OnDestroy.
                CallOnDestroy(go);
                go._transform.Siblings.Remove(go._transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                if (c is MonoBehaviour mb && mb._awoken)
                    mb.SendMessageInternal("OnDestroy");
                c._gameObject._components.Remove(c);
                c._destroyed = true;
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (c is MonoBehaviour mb && mb._awoken)
                    mb.SendMessageInternal("OnDestroy");
            }
            foreach (Transform child in go._transform._children.ToArray())
                CallOnDestroy(child._gameObject);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go._destroyed = true;
            foreach (Component c in go._components)
                c._destroyed = true;
            foreach (Transform child in go._transform._children)
                MarkDestroyed(child._gameObject);
        }
    }
}
