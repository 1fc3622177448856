/*
 * Fills a build-list cell from the level-1 config of a tower type. It shows name, attack, health,
 * attack speed, description and sprite. It also shows a count label comparing built towers with
 * the type's maximum.
 */
using GameScripts.GameFunc;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UIBuildTowerCellView : UIWidgetView
    {
        public UIImage TowerImg;
        public TextMeshProUGUI NameLabel;
        public TextMeshProUGUI AttackLabel;
        public TextMeshProUGUI HpLabel;
        public TextMeshProUGUI RangeLabel;
        public TextMeshProUGUI DesLabel;
        public TextMeshProUGUI CostLabel;
        public TextMeshProUGUI CountLabel;
        public TextMeshProUGUI LimitTipLabel;
        public UIButton Btn;
        public RectTransform CostRoot;
        public GameObject SelectedObj;

        public void SetTower(int towerType)
        {
            var cfg = GameBase.Locator.ConfigManager.GetTower(towerType, 1);
            NameLabel.text = cfg.Name;
            AttackLabel.text = $"攻击 {cfg.Attack}";
            HpLabel.text = $"生命 {cfg.Hp}";
            // AttackSpeed is stored scaled by 10000, so a value of 15000 displays as 1.5.
            RangeLabel.text = $"攻速 {cfg.AttackSpeed/10000f}";
            DesLabel.text = "<color=#A7A44D>效果:</color> "+cfg.Desc;
            TowerImg.SpriteName = cfg.Image;
            UpdateCountLabel(towerType);
        }

        private void UpdateCountLabel(int towerType)
        {
            var maxCount = TowerFunc.GetTowerTypeMaxCount(towerType);
            var count = TowerFunc.GetTowerTypeCount(towerType);
            // Reaching the cap counts as full. For example, 3/3 turns red and 2/3 stays green. A
            // maximum of 0 is also red, even with no towers built.
            bool isFull = count >= maxCount;
            CountLabel.text = $"数量({count}/{maxCount})";
            CountLabel.color = isFull ? Color.red : Color.green;
        }
    }
}
