/*
 * Shows the upgrade panel for one treasure bond: the current and next level attributes, and, for
 * each quality, how many selected items count against what the current level's Core list needs.
 * _needConsumeDic maps a quality to its required count, _consumeDic maps a quality to how many
 * selected entries have it, and _toConsumeList holds the selection itself. CheckItemSelected
 * answers whether one more item of a quality may be added, UpdateItemSelected replaces the
 * selection and redraws, and OnConfirmClick sends the selection to DataManager.
 */
using System.Collections.Generic;
using System.Linq;
using cfg;
using static GameScripts.EventDefines.GameEventDefine;
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UITreasureBondUpgrade
{
    public class UITreasureBondUpgradePanelController : UIWidgetController,ITreasureBondItemUpdate
    {
        private UITreasureBondUpgradePanelView _view;

        private int _bondId;
        private List<TypeItemValue> _toConsumeList = new List<TypeItemValue>();
        private Dictionary<int, int> _needConsumeDic = new Dictionary<int, int>();
        private Dictionary<int, int> _consumeDic = new Dictionary<int, int>();
        public UITreasureBondUpgradePanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UITreasureBondUpgradePanel";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UITreasureBondUpgradePanelView>();
            _bondId = (int)_arguments[0];
            
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            var data = GameBase.Locator.DataManager.GetTreasureBondSaveData(_bondId);
            var treasureBond = GameBase.Locator.ConfigManager.GetTreasureBond(_bondId,data.Level);
            // The next level's config is read at Level+1 to fill the second attribute label.
            var nextTreasureBond = GameBase.Locator.ConfigManager.GetTreasureBond(_bondId,data.Level+1);
            foreach (var itemValue in treasureBond.Core)
            {
                // Core's ItemId is used as a quality key here, matching the quality lookups in
                // CheckItemSelected and UpdateItemList; a repeated id overwrites the earlier
                // count.
                _needConsumeDic[itemValue.ItemId] = itemValue.Count;
            }
            UpdateAttribute(treasureBond,nextTreasureBond);
            UpdateCountLabel();
        }

        private string GetAttributeStr(List<ItemValue> attributeList)
        {
            var str = "";
            var attributeCnt = attributeList.Count;
            for (var i = 0; i < attributeCnt; i++)
            {
                var attributeValue = attributeList[i];
                var attributeStr = GameScripts.GameFunc.CommonFunc.GetAttributeDes((Enum.ATTRIBUTE_TYPE)attributeValue.ItemId,attributeValue.Count);
                str += attributeStr;
                // A newline goes only between entries: two attributes give "A\nB", and an empty
                // list gives an empty string.
                if (i != attributeCnt - 1)
                {
                    str += "\n";
                }
            }

            return str;
        }

        private void UpdateAttribute(TreasureBond curTreasureBond, TreasureBond nextTreasureBond)
        {
            _view.AttributeLabel1.text = GetAttributeStr(curTreasureBond.Attribute);
            _view.AttributeLabel2.text = GetAttributeStr(nextTreasureBond.Attribute);
        }

        private void UpdateCountLabel()
        {
            var str = "";
            var cnt = _needConsumeDic.Count;
            var keys = _needConsumeDic.Keys.ToList();
            for (var i = 0; i < cnt; i++)
            {
                var key = keys[i];
                // Each quality's label is tinted with that quality's own color.
                var colorStr = GameUtils.ColorToHex(GameFunc.CommonFunc.GetQualityColor(key));
                var consumeCount = _consumeDic.GetValueOrDefault(key, 0);
                var needCount = _needConsumeDic[key];
                // A need of 2 for quality 3 with one item selected shows (1/2) in red; reaching 2
                // or more turns it green.
                var canConsumeColor = consumeCount >= needCount ? "#35FF00" : "#FF3800";

                var itemStr =
                    $"<color=#{colorStr}>品质{key}</color><color={canConsumeColor}>({consumeCount}/{needCount})个</color>";
                str += itemStr;
                if (i != cnt - 1)
                {
                    str += ", ";
                }
            }

            _view.ConsumeLabel.text = str;
        }

        public bool CheckItemSelected(int itemId)
        {
            var quality = GameBase.Locator.ConfigManager.GetTreasureCollection(itemId).Quality;
            var consumeCount = _consumeDic.GetValueOrDefault(quality, 0);
            var needCount = _needConsumeDic.GetValueOrDefault(quality, 0);
            // A quality absent from the need list has a need of 0, so any item of it is rejected.
            // Once a quality reaches its need, further items are rejected with a notice.
            if (consumeCount >= needCount)
            {
                GameBase.Locator.NoticeManager.OnNotice("该品质已经达到最大数量");
                return false;
            }

            return true;
        }

        public void UpdateItemSelected(List<TypeItemValue> typeItemValueList)
        {
            // The caller's list is kept by reference, not copied.
            _toConsumeList = typeItemValueList;
            UpdateItemList();
            UpdateCountLabel();
        }

        private void UpdateItemList()
        {
            // All child widgets are removed before the item icons are rebuilt, and the counts
            // restart from zero.
            RemoveAllWidget();
            _consumeDic.Clear();
            foreach (var itemValue in _toConsumeList)
            {
                var quality = GameBase.Locator.ConfigManager.GetTreasureCollection(itemValue.ItemId).Quality;
                if (_consumeDic.ContainsKey(quality))
                {
                    // Each entry adds one, regardless of its Count field.
                    _consumeDic[quality]++;
                }
                else
                {
                    _consumeDic[quality] = 1;
                }
            }
            for (var i = 0; i < _toConsumeList.Count; i++)
            {
                var typeItemValue = _toConsumeList[i];
                // One icon per selection entry, parented under ConsumeRoot.
                var uiItemController = new UIItem.UIItemController(new List<object>(){typeItemValue.Type,typeItemValue.ItemId,typeItemValue.Count});
                AddWidget(uiItemController);
                uiItemController.Root = _view.ConsumeRoot;
            }
        }

        public void OnConfirmClick()
        {
            GameBase.Locator.DataManager.TreasureBondUpgradeOperation(_bondId, _toConsumeList);
        }
    }
}
