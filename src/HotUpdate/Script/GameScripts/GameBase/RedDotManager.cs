/*
 * Keeps a fixed set of named red-dot nodes, links them into parent/child trees, and pushes their
 * visibility to UI controllers registered for a name or a name-and-key pair. Game events call the
 * On* methods, which queue refresh functions in a set. Update runs each queued function once and
 * clears the set, so several events in one frame cause one refresh. Those functions feed counts in
 * through UpdateValue or UpdateMapValue. The nodes roll counts up to their parents and call back
 * into NotifyRedDotUpdate or NotifyMapRedDotUpdate, which refresh loaded controllers and drop
 * unloaded ones. The constructor must run before Init, and Init before any update or registration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UI;

namespace GameBase
{
    public class RedDotManager
    {
        /// <summary>
        /// Filled only in Init. Register and the notify methods index it directly, so their names
        /// must be nodes created there, while UpdateValue and UpdateMapValue ignore unknown names.
        /// </summary>
        private Dictionary<string, RedDotNode> _redDotNodeMap;
        /// <summary>
        /// Pending refresh functions; as a set, queuing the same method twice before Update keeps a
        /// single entry.
        /// </summary>
        private HashSet<Action> _updateActionSet;
        
        /// <summary>
        /// Parent name to child names; Init reads it to link nodes, so every name here must also be
        /// created in Init.
        /// </summary>
        private Dictionary<string, List<string>> _structure;

        private Dictionary<string, List<UIBaseController>> _uiWidgetMap; // 用来记录红点出现在哪些UI上
        private Dictionary<string, List<UIBaseController>> _uiWidgetKeyMap; // 用来记录红点Key出现在哪些UI上

        /// <summary>
        /// Creates every node first, then links parents from _structure; nodes not named in
        /// _structure, such as DailyTask or Treasure, stay roots with no parent.
        /// </summary>
        public void Init()
        {
            _redDotNodeMap["EquipComposite"] = new RedDotNode("EquipComposite");
            _redDotNodeMap["EquipTower"] = new RedDotNode("EquipTower");
            _redDotNodeMap["EquipLevelUp"] = new RedDotNode("EquipLevelUp");

            _redDotNodeMap["DailyTask"] = new RedDotNode("DailyTask");
            _redDotNodeMap["CoreTech"] = new RedDotNode("CoreTech");
            _redDotNodeMap["TowerTech"] = new RedDotNode("TowerTech");
            _redDotNodeMap["DailyLogin"] = new RedDotNode("DailyLogin");
            _redDotNodeMap["DailyRefresh"] = new RedDotNode("DailyRefresh");

            _redDotNodeMap["Treasure"] = new RedDotNode("Treasure");
            
            _redDotNodeMap["Bag"] = new RedDotNode("Bag");
            _redDotNodeMap["Tech"] = new RedDotNode("Tech");
            _redDotNodeMap["BagTower"] = new RedDotNode("BagTower");
            
            // Links are made only after all nodes exist, so lookup order does not matter; BagTower
            // is both a child of Bag and the parent of EquipTower and EquipLevelUp, giving a
            // two-level tree under Bag.
            foreach (var pair in _structure)
            {
                foreach (var child in pair.Value)
                {
                    _redDotNodeMap[child].SetParent(_redDotNodeMap[pair.Key]);
                }
            }
        }
        
        public void UpdateValue(string name, int value)
        {
            if (!_redDotNodeMap.ContainsKey(name))
            {
                return;
            }
            Debug.Log("RedDotManager UpdateValue " + name + " " + value);
            // The node stores and notifies only when the value flips visibility, so repeated
            // updates on the same side of zero cost nothing further.
            _redDotNodeMap[name].UpdateValue(value);
        }

        public void UpdateMapValue(string name, string key, int value)
        {
            if (!_redDotNodeMap.ContainsKey(name))
            {
                return;
            }
            Debug.Log("RedDotManager UpdateMapValue " + name + " " + key + " " + value);
            _redDotNodeMap[name].UpdateValueMapValue(key, value);
        }

        /// <summary>
        /// Shows the current state at once on first registration, so a UI opened after the count
        /// was set still shows its dot.
        /// </summary>
        public void Register(string name, UIBaseController ui)
        {
            if (!_uiWidgetMap.ContainsKey(name))
            {
                _uiWidgetMap.Add(name, new List<UIBaseController>());
            }

            if (_uiWidgetMap[name].Contains(ui))
            {
                return;
            }
            // The state lookup after this indexes _redDotNodeMap directly, so name must be a node
            // created in Init.
            _uiWidgetMap[name].Add(ui);
            
            // 刷新下红点状态
            ui.SetRedDotVisible(name, _redDotNodeMap[name].IsVisible);
        }

        public void UnRegister(string name, UIBaseController ui)
        {
            if (!_uiWidgetMap.ContainsKey(name))
            {
                return;
            }
            
            _uiWidgetMap[name].Remove(ui);
            // The dot is hidden even when the controller was not in the list.
            ui.SetRedDotVisible(name, false);
        }

        /// <summary>
        /// Reached from RedDotNode when a node's total flips visibility.
        /// </summary>
        public void NotifyRedDotUpdate(string name)
        {
            if (!_uiWidgetMap.ContainsKey(name))
            {
                return;
            }

            // Unloaded controllers are collected and removed after the loop because removing from
            // the list while enumerating it would throw; this prunes controllers that closed
            // without UnRegister.
            var removeList = new List<UIBaseController>();
            var redDotList = _uiWidgetMap[name];
            foreach (var uiWidget in redDotList)
            {
                if (uiWidget.IsLoaded)
                {
                    uiWidget.SetRedDotVisible(name, _redDotNodeMap[name].IsVisible);
                }
                else
                {
                    removeList.Add(uiWidget);
                }
            }

            foreach (var uiWidget in removeList)
            {
                redDotList.Remove(uiWidget);
            }
        }

        /// <summary>
        /// Same flow as the name-only Register, but for one entry of a node's value map.
        /// </summary>
        public void Register(string name, string key, UIBaseController ui)
        {
            // For example, name "Treasure" and key "3" give "Treasure_3"; that combined string is
            // both the map key and the dot id passed to SetRedDotVisible.
            string nameKey = name + "_" + key;
            if (!_uiWidgetKeyMap.ContainsKey(nameKey))
            {
                _uiWidgetKeyMap.Add(nameKey, new List<UIBaseController>());
            }

            var uiList = _uiWidgetKeyMap[nameKey];
            if (uiList.Contains(ui))
            {
                return;
            }
            uiList.Add(ui);
            
            // 刷新下红点状态
            ui.SetRedDotVisible(nameKey, _redDotNodeMap[name].GetKeyVisible(key));
        }

        public void UnRegister(string name, string key, UIBaseController ui)
        {
            string nameKey = name + "_" + key;
            if (!_uiWidgetKeyMap.ContainsKey(nameKey))
            {
                return;
            }
            var uiList = _uiWidgetKeyMap[nameKey];
            uiList.Remove(ui);
            ui.SetRedDotVisible(nameKey, false);
        }

        /// <summary>
        /// Keyed counterpart of NotifyRedDotUpdate, reached when one key flips visibility; it reads
        /// the node's per-key state rather than its total.
        /// </summary>
        public void NotifyMapRedDotUpdate(string name, string key)
        {
            string nameKey = name + "_" + key;
            if (!_uiWidgetKeyMap.ContainsKey(nameKey))
            {
                return;
            }

            var removeList = new List<UIBaseController>();
            var uiList = _uiWidgetKeyMap[nameKey];
            foreach (var uiWidget in uiList)
            {
                if (uiWidget.IsLoaded)
                {
                    uiWidget.SetRedDotVisible(nameKey, _redDotNodeMap[name].GetKeyVisible(key));
                }
                else
                {
                    removeList.Add(uiWidget);
                }
            }

            foreach (var uiWidget in removeList)
            {
                uiList.Remove(uiWidget);
            }
        }

        /// <summary>
        /// Runs each queued refresh once, in no fixed order, then empties the queue; the early
        /// return skips frames with nothing queued.
        /// </summary>
        public void Update()
        {
            if (_updateActionSet.Count == 0)
            {
                return;
            }

            foreach (var action in _updateActionSet)
            {
                action();
            }

            _updateActionSet.Clear();
        }

        public void Add(Action action)
        {
            _updateActionSet.Add(action);
        }

        /// <summary>
        /// Queues all eight refresh functions, for a full recompute once data is loaded.
        /// </summary>
        public void OnDataInit()
        {
            Add(RedDotFunc.ExecuteEquipTower);
            Add(RedDotFunc.ExecuteEquipLevelUp);
            Add(RedDotFunc.ExecuteEquipComposite);
            Add(RedDotFunc.ExecuteDailyTaskIsEnablePick);
            Add(RedDotFunc.ExecuteTechIsEnableUpgrade);
            Add(RedDotFunc.ExecuteDaySigninIsEnablePick);
            Add(RedDotFunc.ExecuteDailyRefresh);
            Add(RedDotFunc.ExecuteTreasureUpdate);
        }

        public void OnEquipUpdate()
        {
            Add(RedDotFunc.ExecuteEquipComposite);
            Add(RedDotFunc.ExecuteEquipTower);
            Add(RedDotFunc.ExecuteEquipLevelUp);
        }

        public void OnDailyTaskUpdate()
        {
            Add(RedDotFunc.ExecuteDailyTaskIsEnablePick);
        }

        public void OnItemUpdate()
        {
            Add(RedDotFunc.ExecuteTechIsEnableUpgrade);
            Add(RedDotFunc.ExecuteEquipLevelUp);
        }

        public void OnDaySigninUpdate()
        {
            Add(RedDotFunc.ExecuteDaySigninIsEnablePick);
        }

        public void OnDailyRefreshUpdate()
        {
            Add(RedDotFunc.ExecuteDailyRefresh);
        }

        public void OnTreasureUpdate()
        {
            Add(RedDotFunc.ExecuteTreasureUpdate);
        }

        public RedDotManager()
        {
            _redDotNodeMap = new Dictionary<string, RedDotNode>();
            _updateActionSet = new HashSet<Action>();

            // Bag holds EquipComposite and BagTower, BagTower holds EquipTower and EquipLevelUp,
            // Tech holds CoreTech and TowerTech.
            _structure = new Dictionary<string, List<string>>
            {
                {
                    "Bag", new List<string>
                    {
                        "EquipComposite",
                        "BagTower",
                    }
                },
                {
                    "BagTower", new List<string>
                    {
                        "EquipTower",
                        "EquipLevelUp",
                    }
                },
                {
                    "Tech", new List<string>
                    {
                        "CoreTech",
                        "TowerTech",
                    }
                }
            };
            
            _uiWidgetMap = new Dictionary<string, List<UIBaseController>>();
            _uiWidgetKeyMap = new Dictionary<string, List<UIBaseController>>();
        }
    }
}
