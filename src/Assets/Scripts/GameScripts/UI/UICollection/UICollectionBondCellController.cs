/*
 * Shows one treasure bond: its three member items, level, active state, attribute bonus text,
 * upgrade button and red-dot marker. Inited reads the bond id, wraps three existing view slots as
 * item widgets, wires the button and draws the state once. After that, unlock and upgrade events
 * redraw the cell. The config is always fetched at level 1 for the name and members, while the
 * shown level comes from save data.
 */
using System.Collections.Generic;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.Events;
using static GameScripts.EventDefines.GameEventDefine;
using GameScripts.Enum;
using UI;

namespace GameScripts.UI.UICollection
{
    public class UICollectionBondCellController : UIWidgetController
    {
        //羁绊
        private UICollectionBondCellView _view;
        private int _bondId;

        public UICollectionBondCellController(List<object> arguments) : base(arguments) { }
        protected override void Init()
        {
            base.Init();
            _prefabPath = "UICollectionBondCell";
        }
        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UICollectionBondCellView>();
            _bondId = (int)_arguments[0];
            var config = GameBase.Locator.ConfigManager.GetTreasureBond(_bondId, 1);
            // Exactly three relationship entries are expected, one per view slot. Any other count
            // returns early, leaving the cell with no items, click handler, text or red-dot
            // registration.
            if (config.Relationship.Count != 3)
            {
                return;
            }
            for (int i = 0; i < 3; i++)
            {
                // Reuses existing objects in CellList instead of loading prefabs, so CellList
                // needs at least three entries.
                var uiItem = _view.CellList[i].gameObject;
                var collectionItem = new UICollectionItemController(uiItem, new List<object> { config.Relationship[i] });
                AddWidget(collectionItem);
            }
            _view.UpgradeBtn.SetClick(OnUpgradeClick);

            UpdateDisplay();
            UpdateAttribute();
            // The key is "Bond" plus the id, for example bond 12 gives "Bond12". The same key is
            // used both to record the anchor and to register this controller.
            var redDotID = "Bond" + _bondId.ToString();

            // Places the red dot at an offset of (238, -81) from the cell's transform, under the
            // Treasure category.
            RecordRedDotRoot(RedDotFirstType.Treasure, redDotID, _view.transform, new Vector2(238, -81));
            GameBase.Locator.RedDotManager.Register(RedDotFirstType.Treasure, redDotID, this);
        }

        /// <summary>
        /// 更新属性
        /// </summary>
        private void UpdateAttribute()
        {
            // Attribute descriptions are joined with single spaces and no trailing space, so two
            // entries give "A B". A null list returns early and leaves the label's previous text
            // in place.
            var attributeList = GameScripts.GameFunc.CollectionFunc.GetTreasureCollectionAttributeList(_bondId);
            if (attributeList == null)
            {
                return;
            }
            string attributes = "";
            for (int i = 0, length = attributeList.Count; i < length; i++)
            {
                var attribute = attributeList[i];
                // ItemId is read as an attribute type and Count as its amount.
                var attr = GameScripts.GameFunc.CommonFunc.GetAttributeDes((ATTRIBUTE_TYPE)attribute.ItemId, attribute.Count);
                attributes += attr;
                if (i != length - 1)
                {
                    attributes += " ";
                }
            }
            _view.AttributeLabel.text = attributes;

        }

        /// <summary>
        /// The upgrade button shows only when the bond is active and below max level. An inactive
        /// bond gets a gray bottom image and the inactive color on both labels.
        /// </summary>
        private void UpdateDisplay()
        {
            var config = GameBase.Locator.ConfigManager.GetTreasureBond(_bondId, 1);
            var saveData = GameBase.Locator.DataManager.GetTreasureBondSaveData(_bondId);
            var active = GameBase.Locator.DataManager.GetTreasureCollectionBondIsActive(_bondId);
            var isMax = GameScripts.GameFunc.CollectionFunc.GetIsTreasureBondMaxLevel(_bondId);

            _view.ButtomLabel.text = config.Name;
            // A save level of 3 shows "lv.3".
            _view.LevelLabel.text = "lv." + saveData.Level.ToString();
            _view.UpgradeBtn.gameObject.SetActive(active && !isMax);
            _view.ActiveSign.SetActive(active);

            var color = active ? GameUtils.HexToColor("#CBFDB2") : GameUtils.HexToColor("#727272");
            _view.ButtomImg.IsGray = !active;
            _view.ButtomLabel.color = color;
            _view.AttributeLabel.color = color;
        }

        private void OnUpgradeClick()
        {
            GameBase.Locator.UIManager.OpenWindow(WINDOWSIGN.TREASURE_COLLECTION_UPGRADE, new List<object>() { _bondId });
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<TreasureCollectionUnlockEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<TreasureCollectionUpgradeEvent>(OnHandleEventMessage);
        }

        void OnHandleEventMessage(IEventMessage message)
        {
            // The bond id is not checked, so every bond cell redraws on any event. An unlock
            // changes only the active state, so attributes are not rebuilt. An upgrade changes
            // both level and bonus, so both are refreshed.
            if (message is TreasureCollectionUnlockEvent)
            {
                UpdateDisplay();
            }
            else if (message is TreasureCollectionUpgradeEvent)
            {
                UpdateDisplay();
                UpdateAttribute();
            }
        }
    }
}
