/*
 * Shows the core tech chain as a vertical list of cells, one for each id from 1 up to the
 * configured count. Cells report back through a load callback. Only after the last one does the
 * panel order them by id, fix the padding and scroll to the next tech. A CoreTechUnlockEvent
 * scrolls to the unlocked tech, plays that cell's upgrade, then re-enables scrolling.
 */
using System.Collections.Generic;
using DG.Tweening;
using static GameScripts.EventDefines.GameEventDefine;
using UI;
using UniFramework.Event;
using UnityEngine;

namespace GameScripts.UI.UITech
{
    public class UICoreTechPanelController : UIWidgetController
    {
        private UICoreTechPanelView _view;
        /// <summary>
        /// Counts the cells still loading. It is set to the total before any cell is created and
        /// drops by one on each load callback.
        /// </summary>
        private int _cellCount;
        private List<UITechCellController> _techCellList = new List<UITechCellController>();
        
        public UICoreTechPanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UICoreTechView";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UICoreTechPanelView>();
            _view.InitView();
            UpdateTechItem();
        }

        private void UpdateTechItem()
        {
            var maxTechId = GameBase.Locator.ConfigManager.GetCoreTechCount();
            _cellCount = maxTechId;
            for (var i = 1; i <= maxTechId; i++)
            {
                var techItem = new UITechCellController(null);
                AddWidget(techItem);
                techItem.Root = _view.ContentRoot;
                techItem.SetTechId(i);
                _techCellList.Add(techItem);
                techItem.SetLoadedAction(SortTechItem);
            }
        }

        private void SortTechItem()
        {
            _cellCount--;
            // Only the final callback goes on: with 5 cells, the first four calls return here.
            if (_cellCount > 0)
            {
                return;
            }
            _techCellList.Sort((a, b) => a.TechId.CompareTo(b.TechId));
            foreach (var techItem in _techCellList)
            {
                // Tech 1 gets sibling index 0, so the cells run top to bottom in id order whatever
                // order they loaded in.
                techItem.SiblingsIndex = techItem.TechId - 1;
            }
            _view.InitContentPadding();
            // The description image is then moved above all cells.
            _view.DesImgTrans.SetAsFirstSibling();
            InitDefaultPosY();
        }

        private void InitDefaultPosY()
        {
            var curTechId = GameBase.Locator.DataManager.GetNextTechId();
            var posY = GetTechPosY(curTechId);
            // Scrolls over 0.1 seconds after a 0.01-second delay.
            _view.ContentRoot.DOAnchorPosY(posY, 0.1f).SetDelay(0.01f);
        }

        private float GetTechPosY(int techId)
        {
            var posY = 0f;
            // Each tech row counts as 352 units of scroll. Tech 3 gives -704, tech 1 gives 0, and
            // an id of zero or below also gives 0.
            var techHeight = -352f;
            if (techId > 0)
            {
                posY = techHeight * (techId - 1);
            }
            return posY;
        }

        private void UpgradeToTechId(int techId)
        {
            // Scrolling stays off for the 0.5-second tween and comes back on only in OnComplete.
            SetScrollRectEnable(false);
            var posY = GetTechPosY(techId);
            _view.ContentRoot.DOAnchorPosY(posY, 0.5f).OnComplete(() =>
            {
                // Ids outside 1 to the cell count still scroll, but no cell upgrades.
                if (techId > 0 && techId <= _techCellList.Count)
                {
                    _techCellList[techId - 1].Upgrade();
                }
                SetScrollRectEnable(true);
            });
        }

        private void SetScrollRectEnable(bool isEnable)
        {
            _view.ScrollRect.enabled = isEnable;
        }
        
        protected override void AddListeners()
        {
            _eventGroup.AddListener<CoreTechUnlockEvent>(OnHandleEventMessage);
        }
        private void OnHandleEventMessage(IEventMessage message)
        {
            if (message is CoreTechUnlockEvent evt)
            {
                UpgradeToTechId(evt.TechId);
            }
        }
    }
}
