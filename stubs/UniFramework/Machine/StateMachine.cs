// Stand-in for UniFramework.Machine.StateMachine (UniFramework is not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniFramework.Machine
{
    public class StateMachine
    {
        private readonly Dictionary<string, IStateNode> _nodes = new Dictionary<string, IStateNode>();
        private IStateNode _curNode;

        public object Owner { private set; get; }

        /// <summary>
        /// Full type name of the current node (empty before Run).
        /// </summary>
        public string CurrentNode
        {
            get { return _curNode != null ? _curNode.GetType().FullName : string.Empty; }
        }

        public StateMachine(object owner)
        {
            Owner = owner;
        }

        public void Update()
        {
            _curNode?.OnUpdate();
        }

        public void AddNode<TNode>() where TNode : IStateNode
        {
            var nodeName = typeof(TNode).FullName;
            if (_nodes.ContainsKey(nodeName))
            {
                Debug.LogError($"State node already existed : {nodeName}");
                return;
            }
            var node = (IStateNode)Activator.CreateInstance(typeof(TNode));
            node.OnCreate(this);
            _nodes.Add(nodeName, node);
        }

        public void Run<TNode>() where TNode : IStateNode
        {
            var nodeName = typeof(TNode).FullName;
            if (!_nodes.TryGetValue(nodeName, out _curNode))
            {
                throw new InvalidOperationException($"Not found entry node : {nodeName}");
            }
            _curNode.OnEnter();
        }

        public void ChangeState<TNode>() where TNode : IStateNode
        {
            var nodeName = typeof(TNode).FullName;
            if (!_nodes.TryGetValue(nodeName, out var node))
            {
                Debug.LogError($"Can not found state node : {nodeName}");
                return;
            }
            _curNode?.OnExit();
            _curNode = node;
            _curNode.OnEnter();
        }
    }
}
