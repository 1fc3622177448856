/*
 * Runs the equipment merge panel. It keeps an ordered list of up to four selected equipment GUIDs
 * and shows one equipment widget per selection in the panel's numbered slots. When the merge
 * button is pressed, it hands that list to the data manager. Picks arrive through
 * EquipCompositePutOnEvent or the auto-select button, and both paths go through PutOn and then
 * UpdateSelectedEquip, which rebuilds the widgets and broadcasts the list. Two decoration
 * transforms spin for as long as the panel is loaded.
 */
using System.Collections.Generic;
using DG.Tweening;
using GameBase;
using GameScripts.EventDefines;
using GameScripts.GameFunc;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UniFramework.Event;

namespace GameScripts.UI.UIBag
{
    public class UIBagEquipCompositePanelController : UIWidgetController
    {
        private UIBagEquipCompositePanelView _view;

        /// <summary>
        /// Selection order decides slot order, and the first entry is the reference whose equipment
        /// Id every later pick must match.
        /// </summary>
        private readonly List<string> _selectedEquipGuidList = new();
        /// <summary>
        /// Widgets now shown in the slots, kept so they can be removed before each rebuild.
        /// </summary>
        private readonly List<UIWidgetController> _equipList = new();

        private Tweener _tweener1;
        private Tweener _tweener2;

        public UIBagEquipCompositePanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIBagEquipCompositePanel";
        }

        protected override void Inited()
        {
            base.Inited();

            // This runs once the view object exists, and the button callbacks and the spin
            // animation both depend on _view being set here.
            _view = _viewObj.GetComponent<UIBagEquipCompositePanelView>();
            _view.InitView();
            _view.AutoBtn.SetClick(OnAutoClick);
            _view.CompositeBtn.SetClick(OnCompositeClick);

            PlayAni();
        }

        private void ClearTweener()
        {
            if (_tweener1 != null)
            {
                _tweener1.Kill();
                _tweener1 = null;
            }

            if (_tweener2 != null)
            {
                _tweener2.Kill();
                _tweener2 = null;
            }
        }

        private void PlayAni()
        {
            // Killing any running spins first means a repeated call never stacks a second pair of
            // endless tweens on the same transforms.
            ClearTweener();

            // Des2 and Des3 turn in opposite directions, one full turn per 10 seconds at constant
            // speed, looping forever (-1) until ClearTweener kills them.
            _tweener1 = _view.Des2.DORotate(new Vector3(0, 0, 360), 10, RotateMode.FastBeyond360)
                .SetEase(Ease.Linear)
                .SetLoops(-1, LoopType.Restart);
            _tweener2 = _view.Des3.DORotate(new Vector3(0, 0, -360), 10, RotateMode.FastBeyond360)
                .SetEase(Ease.Linear)
                .SetLoops(-1, LoopType.Restart);
        }

        // ============================

        private bool PutOff(string equipGuid)
        {
            // Returns whether anything was removed, so callers rebuild the slots only on a real
            // change.
            if (_selectedEquipGuidList.Contains(equipGuid))
            {
                _selectedEquipGuidList.Remove(equipGuid);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The checks run in a fixed order: Id mismatch, then duplicate, then the four-item limit.
        /// For example, with four matching items selected, a fifth with another Id gets the
        /// mismatch notice, not the limit notice. The Id check is skipped when either save data
        /// lookup returns null.
        /// </summary>
        private bool PutOn(string equipGuid)
        {
            // 如果有ID不相等
            if (_selectedEquipGuidList.Count > 0)
            {
                string guid = _selectedEquipGuidList[0];
                var firstSaveData = Locator.DataManager.GetEquipSaveData(guid);
                var saveData = Locator.DataManager.GetEquipSaveData(equipGuid);
                if (firstSaveData != null && saveData != null)
                {
                    if (firstSaveData.Value.Id != saveData.Value.Id)
                    {
                        Locator.NoticeManager.OnNotice("只能选择相同的装备进行合成");
                        return false;
                    }
                }
            }

            if (_selectedEquipGuidList.Contains(equipGuid))
            {
                Locator.NoticeManager.OnNotice("该装备已经选择");
                return false;
            }

            if (_selectedEquipGuidList.Count >= 4)
            {
                Locator.NoticeManager.OnNotice("最多只能选择四个装备");
                return false;
            }

            _selectedEquipGuidList.Add(equipGuid);

            return true;
        }

        public void ClearSelectedEquip()
        {
            ClearEquipItemList();
            _selectedEquipGuidList.Clear();
            GameEventDefine.EquipCompositeSelectedEquipEvent.SendEventMessage(_selectedEquipGuidList);
        }

        private void ClearEquipItemList()
        {
            foreach (var controller in _equipList)
            {
                RemoveWidget(controller);
            }

            _equipList.Clear();
        }

        /// <summary>
        /// Every slot widget is torn down and recreated from the list, so remaining items shift
        /// down. Removing slot 2 of three moves the third item into slot 2.
        /// </summary>
        private void UpdateSelectedEquip()
        {
            ClearEquipItemList();

            for (var i = 0; i < _selectedEquipGuidList.Count; i++)
            {
                var equipGuid = _selectedEquipGuidList[i];
                var equipSaveData = Locator.DataManager.GetEquipSaveData(equipGuid);
                var controller = new UIEquip.UIEquipController(new List<object>()
                {
                    equipSaveData.Value.Guid,
                    equipSaveData.Value.Level
                });

                // GetEquipNode is 1-based, so index 0 goes to slot 1.
                controller.Root = _view.GetEquipNode(i + 1);
                controller.Position = Vector2.zero;
                controller.SetAnchorCenter();
                // equipGuid is declared inside the loop, so each click handler captures its own
                // GUID.
                controller.SetOnClick(() =>
                {
                    if (PutOff(equipGuid))
                    {
                        UpdateSelectedEquip();
                    }
                });

                AddWidget(controller);

                _equipList.Add(controller);
            }

            GameEventDefine.EquipCompositeSelectedEquipEvent.SendEventMessage(_selectedEquipGuidList);
        }

        private void OnAutoClick()
        {
            ClearSelectedEquip();
            var (id, dic) = EquipFunc.GetEnableCompositeEquipId();
            // An id of 0 means no equipment group qualifies.
            if (id == 0)
            {
                Locator.NoticeManager.OnNotice("没有可以合成的装备");
                return;
            }

            var equipList = dic[id];
            // This sorts by level from highest to lowest. Levels 3 (a) and 5 (b) give 5 - 3 = 2,
            // which places b first.
            equipList.Sort((a, b) =>
            {
                var equipSaveDataA = Locator.DataManager.GetEquipSaveData(a);
                var equipSaveDataB = Locator.DataManager.GetEquipSaveData(b);
                return equipSaveDataB.Value.Level - equipSaveDataA.Value.Level;
            });

            // The list is empty after ClearSelectedEquip above, and each pick still passes through
            // PutOn's checks.
            for (var i = 0; i < 4; i++)
            {
                PutOn(equipList[i]);
            }

            UpdateSelectedEquip();
        }

        private void OnCompositeClick()
        {
            // The selection is sent as it stands, with no count check here.
            Locator.DataManager.EquipCompositeOperation(_selectedEquipGuidList);
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<GameEventDefine.EquipCompositePutOnEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameEventDefine.EquipCompositeFinishEvent>(OnHandleEventMessage);
        }

        /// <summary>
        /// A put-on event refreshes the slots only when PutOn accepted the GUID, while a finish
        /// event empties the selection.
        /// </summary>
        private void OnHandleEventMessage(IEventMessage message)
        {
            if (message is GameEventDefine.EquipCompositePutOnEvent evt)
            {
                if (PutOn(evt.EquipGuid))
                {
                    UpdateSelectedEquip();
                }
            }
            else if (message is GameEventDefine.EquipCompositeFinishEvent)
            {
                ClearSelectedEquip();
            }
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            // Stops the endless spins so they do not outlive the panel.
            ClearTweener();
        }
    }
}
