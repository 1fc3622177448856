/*
 * Controller for one tower's tech detail card that loads the UITowerTechDetailCell prefab and
 * reads the tower id from its first argument. It fills in the icon, the summed tech level and a
 * list of stat rows. The rows come from the tower's tech attributes, followed by its tech
 * features, and each row becomes a UITowerTechDetailEntryController under EntryRoot.
 */
using System.Collections.Generic;
using System.Linq;
using GameScripts.DataModel;
using GameScripts.Enum;
using UI;

namespace GameScripts.UI.UITech
{
    public class UITowerTechDetailCellController : UIWidgetController
    {
        private UITowerTechDetailCellView _view;

        private int _towerId;

        public UITowerTechDetailCellController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UITowerTechDetailCell";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UITowerTechDetailCellView>();

            // The first argument must be a boxed int, or the cast throws.
            _towerId = (int)_arguments[0];

            UpdateIcon();
            UpdateLevel();
            UpdateEntry();
        }

        private void UpdateIcon()
        {
            // Sprite name is built from the id, for example id 3 gives dby_ta_c03.
            _view.IconImage.SpriteName = $"dby_ta_c0{_towerId}";
        }

        private void UpdateLevel()
        {
            var techList = GameBase.Locator.DataManager.GetTowerTechDataList(_towerId);
            // Shown level is the sum of Level over every tech of this tower, for example levels 2,
            // 0 and 3 show 5, and no techs show 0.
            int totalLevel = 0;
            foreach (var tech in techList)
            {
                totalLevel += tech.Level;
            }

            _view.LevelLabel.text = totalLevel.ToString();
        }

        private void UpdateEntry()
        {
            List<(string, string)> Values = new List<(string, string)>();
            
            //生命值、防御值、伤害增幅
            var attributeKvp = GameFunc.TowerFunc.GetTowerTechAttribute(_towerId).ToList();
            // Attributes are sorted by key so rows keep a fixed order.
            attributeKvp.Sort((a, b) => a.Key.CompareTo(b.Key));
            foreach (var attribute in attributeKvp)
            {
                if (attribute.Key == ATTRIBUTE_TYPE.DAMAGE_INCREASE)
                {
                    continue;
                }
                var key = StringConfig.AttributeNameDic[attribute.Key];
                // Value gets a leading plus, for example 15 becomes +15.
                var value = $"+{attribute.Value}";
                Values.Add((key, value));
            }
            
            var featureKvp = GameFunc.TowerFunc.GetTowerTechFeature((TOWER_TYPE)_towerId).ToList();
            featureKvp.Sort((a, b) => a.Key.CompareTo(b.Key));
            foreach (var featureData in featureKvp)
            {
                // The skill description is split on spaces and only the first two parts are used,
                // as name then value. A description without a space adds no row, and parts after
                // the second are dropped.
                var strs = GameFunc.TowerFunc.GetTowerSkillDes(featureData.Key, featureData.Value).Split(' ');
                if (strs.Length > 1)
                {
                    Values.Add((strs[0], strs[1]));
                }
            }
            
            foreach (var entry in Values)
            {
                List<object> arguments = new List<object>();
                arguments.Add(entry.Item1);
                arguments.Add(entry.Item2);

                var cell = new UITowerTechDetailEntryController(arguments);
                cell.Root = _view.EntryRoot;
                AddWidget(cell);
            }
        }
    }
}
