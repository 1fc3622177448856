/*
 * Base for logic agents that own a visual actor. Position, rotation and scale are cached here, and
 * each setter writes through to the actor, so an actor must exist before they are set. The actor
 * comes either from the constructor or from CreateActor, which asks the overridable GetActor for
 * one, and both paths then call Inited. Dispose releases the actor and then calls OnUnload.
 */
using GameScripts.GameActor;
using UnityEngine;

namespace GameScripts.GameAgent
{
    public class BaseAgent : System.IDisposable
    {
        /// <summary>
        /// 角色
        /// </summary>
        protected BaseActor _actor;

        /// <summary>
        /// 位置
        /// </summary>
        private Vector3 _position;

        /// <summary>
        /// 角度
        /// </summary>
        private Vector3 _rotation;

        /// <summary>
        /// 缩放
        /// </summary>
        private Vector3 _scale;


        /// <summary>
        /// Leaves the actor null, so CreateActor must run before the transform setters or Actor are
        /// used.
        /// </summary>
        public BaseAgent()
        {

        }

        public BaseAgent(BaseActor actor)
        {
            _actor = actor;
            Inited();
        }

        /// <summary>
        /// 位置
        /// </summary>
        public Vector3 Position
        {
            // Returns the cached value, not the actor's current position.
            get => _position;
            set
            {
                _position = value;
                Actor.Position = _position;
            }
        }

        /// <summary>
        /// 角度
        /// </summary>
        public Vector3 Rotation
        {
            get => _rotation;
            set
            {
                _rotation = value;
                Actor.Rotation = _rotation;
            }
        }

        /// <summary>
        /// 角色
        /// </summary>
        public BaseActor Actor
        {
            get => _actor;
        }

        /// <summary>
        /// 缩放
        /// </summary>
        public Vector3 Scale
        {
            get => _scale;
            set
            {
                _scale = value;
                Actor.Scale = _scale;
            }
        }

        public void CreateActor()
        {
            // Subclasses override GetActor to supply their own actor type, and Inited runs only
            // after the field has been assigned.
            _actor = GetActor();
            Inited();
        }

        /// <summary>
        /// 获取角色
        /// </summary>
        protected virtual BaseActor GetActor()
        {
            return new BaseActor();
        }

        /// <summary>
        /// 完成初始化
        /// </summary>
        protected virtual void Inited()
        {


        }

        /// <summary>
        /// 销毁
        /// </summary>
        public virtual void OnUnload()
        {

        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // The null-conditional call lets an agent that never got an actor still be disposed.
            // OnUnload runs after the actor is gone.
            _actor?.Dispose();
            OnUnload();
        }
    }
}
