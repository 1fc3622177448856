/*
 * Keeps one controller per open window sign and parents each new window under the root of its
 * layer. The constructor builds a UIRoot with one child per LAYER_TYPE value, then notice and
 * battle roots, so every defined layer has a root before any window opens. Opening an open sign
 * only resets its arguments, and closing takes the sign out of the map before the controller
 * closes.
 */
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace GameBase
{
    public class UIManager
    {
        private readonly Dictionary<LAYER_TYPE, Transform> _layerRootDic = new Dictionary<LAYER_TYPE, Transform>();
        private readonly Dictionary<WINDOWSIGN, UILayerController> _windowDic = new Dictionary<WINDOWSIGN, UILayerController>();
        private readonly Transform _noticeRoot;
        private readonly RectTransform _battleUIRoot;

        public Transform NoticeRoot => _noticeRoot;
        public Transform BattleUIRoot => _battleUIRoot;
        /// <summary>
        /// Same object as BattleUIRoot, typed as RectTransform.
        /// </summary>
        public RectTransform BattleUICanvasRect => _battleUIRoot;

        public UIManager()
        {
            // UI根节点：每个层级一个根节点（按枚举顺序），然后是提示根节点和战斗UI根节点
            var uiRoot = new GameObject("UIRoot", typeof(RectTransform)).GetComponent<RectTransform>();
            foreach (LAYER_TYPE layerType in Enum.GetValues(typeof(LAYER_TYPE)))
            {
                _layerRootDic[layerType] = CreateRoot(layerType.ToString(), uiRoot);
            }
            _noticeRoot = CreateRoot("NoticeRoot", uiRoot);
            _battleUIRoot = CreateRoot("BattleUIRoot", uiRoot);
        }

        private RectTransform CreateRoot(string name, Transform parent)
        {
            var root = new GameObject(name, typeof(RectTransform)).GetComponent<RectTransform>();
            // false keeps the new root's local position, rotation and scale as created instead of
            // changing them to hold its world pose.
            root.SetParent(parent, false);
            return root;
        }

        /// <summary>
        /// 打开界面，已打开的界面只更新参数
        /// </summary>
        public void OpenWindow(WINDOWSIGN sign, List<object> args = null)
        {
            // A second open of a sign makes no new controller and leaves its Root as it is; only
            // Reset sees the new args.
            if (_windowDic.TryGetValue(sign, out var window))
            {
                window.Reset(args);
                return;
            }

            window = UIConfig.GetWindowController(sign, args);
            _windowDic[sign] = window;
            window.Root = _layerRootDic[UIConfig.GetLayerType(sign)];
        }

        public void CloseWindow(WINDOWSIGN sign)
        {
            if (!_windowDic.TryGetValue(sign, out var window))
            {
                return;
            }

            // Removed before Close, so a Close that calls back into CloseWindow for this sign
            // finds nothing and returns.
            _windowDic.Remove(sign);
            window.Close();
        }

        public void CloseWindow(UILayerController window)
        {
            // Returns right after the first match, because CloseWindow changes the dictionary and
            // going on with this foreach would throw.
            foreach (var pair in _windowDic)
            {
                if (pair.Value == window)
                {
                    CloseWindow(pair.Key);
                    return;
                }
            }
        }

        /// <summary>
        /// 查看道具信息
        /// </summary>
        public void ViewItem(int type, int itemId, bool isShowUse)
        {
            OpenWindow(WINDOWSIGN.ITEM_INFO, new List<object> { type, itemId, isShowUse });
        }
    }
}
