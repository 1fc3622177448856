/*
 * One named counter in the red-dot tree, holding a total value and a per-key value map, each
 * visible when above zero. When a value flips visibility, the node stores it, has each parent
 * re-sum its children, and then tells the manager reached through Locator to refresh UIs for its
 * name or name-and-key. Parents re-sum through the same update method, so a flip climbs only as
 * far as it keeps changing visibility.
 */
using System.Collections.Generic;

namespace GameBase
{
    public class RedDotNode
    {
        private string _name;
        private int _value;
        
        /// <summary>
        /// A node can have several parents; SetParent adds both directions of the link.
        /// </summary>
        private List<RedDotNode> _parentList;
        private List<RedDotNode> _childList;
        
        private Dictionary<string, int> _valueMap;
        
        public bool IsVisible => _value > 0;
        public string Name => _name;
        public int Value => _value;
        
        public bool GetKeyVisible(string key)
        {
            return _valueMap.ContainsKey(key) && _valueMap[key] > 0;
        }
        
        /// <summary>
        /// Missing keys count as 0, so a parent can sum children that never saw a key.
        /// </summary>
        public int GetMapValue(string key)
        {
            if (!_valueMap.ContainsKey(key))
            {
                return 0;
            }
            return _valueMap[key];
        }
        
        public RedDotNode(string name)
        {
            _name = name;
            _value = 0;
            _parentList = new List<RedDotNode>();
            _childList = new List<RedDotNode>();

            _valueMap = new Dictionary<string, int>();
        }

        public void AddChild(RedDotNode child)
        {
            _childList.Add(child);
        }
        
        public void SetParent(RedDotNode parent)
        {
            _parentList.Add(parent);
            parent.AddChild(this);
        }

        /// <summary>
        /// Sums children's stored values; for example, EquipTower 2 and EquipLevelUp 0 give
        /// BagTower 2, which flips it visible and makes Bag re-sum in turn.
        /// </summary>
        private void SumChildValue()
        {
            int value = 0;
            foreach (var child in _childList)
            {
                value += child.Value;
            }
            UpdateValue(value);
        }

        private void SumChildMapValue(string key)
        {
            int value = 0;
            foreach (var child in _childList)
            {
                value += child.GetMapValue(key);
            }
            UpdateValueMapValue(key, value);
        }
        
        private void ParentsUpdateValue()
        {
            foreach (var parent in _parentList)
            {
                parent.SumChildValue();
            }
        }

        private void ParentsUpdateMapValue(string key)
        {
            foreach (var parent in _parentList)
            {
                parent.SumChildMapValue(key);
            }
        }
        
        /// <summary>
        /// Only a change across zero is stored: 0 to 3 stores 3, re-sums parents and notifies,
        /// while 3 to 5 leaves _value at 3 with no notification.
        /// </summary>
        public void UpdateValue(int value)
        {
            var oldVisible = IsVisible;
            var newVisible = value > 0;
            
            if (oldVisible != newVisible)
            {
                _value = value;
                // Parents are re-summed before this node's own UIs are notified.
                ParentsUpdateValue();
                Locator.RedDotManager.NotifyRedDotUpdate(Name);
            }
        }

        /// <summary>
        /// Same rule per key: a missing key counts as hidden, and the key is written only when its
        /// visibility flips.
        /// </summary>
        public void UpdateValueMapValue(string key, int value)
        {
            var oldVisible = GetKeyVisible(key);
            var newVisible = value > 0;
            
            if (oldVisible != newVisible)
            {
                _valueMap[key] = value;
                ParentsUpdateMapValue(key);
                Locator.RedDotManager.NotifyMapRedDotUpdate(Name, key);
            }
        }
    }
}
