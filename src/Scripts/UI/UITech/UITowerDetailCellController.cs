/*
 * Cell that shows one battlefield tower, identified by the GUID in its first argument. Inited
 * reads the saved tower data for the icon, name and level. It then reads the live TowerAgent for
 * hit points, defence, damage, attack speed, range and skill descriptions.
 */
using GameScripts.DataModel;
using GameScripts.GameAgent;
using UI;

namespace GameScripts.UI.UITech
{
    public class UITowerDetailCellController : UIWidgetController
    {
        private UITowerDetailCellView _view;
        
        private string _towerGuid;
        private TowerData _towerData;
        
        public UITowerDetailCellController(System.Collections.Generic.List<object> arguments) : base(arguments)
        {
        }
        
        protected override void Init()
        {
            base.Init();
            _prefabPath = "UITowerDetailCell";
        }
        
        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UITowerDetailCellView>();

            // The GUID is read in Inited, after the view has loaded, not in Init.
            _towerGuid = (string)_arguments[0];
            _towerData = GameBase.Locator.DataManager.GetTowerData(_towerGuid);
            
            UpdateIcon();
            UpdateEntry();
        }

        private void UpdateIcon()
        {
            // The sprite name is "T" plus the numeric tower type. For example, type 2 gives "T2".
            _view.TowerIcon.SpriteName = $"T{(int)_towerData.TowerType}";
            var towerConfig =
                GameBase.Locator.ConfigManager.GetTower(_towerData.Id, 1);
            _view.TowerNameLabel.text = $"{towerConfig.Name} lv.{_towerData.Level}";
        }
        
        private void UpdateEntry()
        {
            TowerAgent tower = GameBase.Locator.GameManager.BattleField.GetTowerAgent(_towerGuid);
            _view.HpEntry.SetContent("生命", tower.MaxHp.ToString());
            _view.DefenceEntry.SetContent("防御", tower.TowerDefence.ToString());
            _view.DamageEntry.SetContent("伤害", tower.Damage.ToString());
            // F1 gives one decimal place. For example, 2 shows as "2.0".
            _view.AttackSpeedEntry.SetContent("攻击速度", tower.AttackSpeed.ToString("F1"));
            _view.RangeEntry.SetContent("攻击范围", tower.AttackRange.ToString("F1"));
            // The description is left empty and the value holds the multi-line skill text.
            _view.SkillEntry.SetContent("", GetSkillValue());
        }

        private string GetSkillValue()
        {
            string skillValue = "";
            // Each feature tuple becomes one line, and every line, including the last, ends with a
            // newline. A tower with no features yields an empty string.
            foreach (var featureKvp in GameBase.Locator.GameManager.BattleField.GetTowerAgent(_towerGuid).GetFeatureList())
            {
                string featureValue = GameFunc.TowerFunc.GetTowerSkillDes(featureKvp.Item1, featureKvp.Item2);
                skillValue += featureValue + "\n";
            }
            return skillValue;
        }
    }
}
