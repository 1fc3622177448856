/*
 * Holds the tower panel's scene references and turns the values the controller passes in into
 * label text. InitView sets the button captions and the cost heading and does not call the base
 * setup. SetTower reads the level 1 config of the given tower type to pick the image. SetMaxLv
 * replaces the cost heading with a max-level note.
 */
using GameScripts;
using GameScripts.GameFunc;
using TMPro;
using UnityEngine;

namespace UI
{
    public class UITowerOperationView : UIBaseView
    {
        public UIImage TowerImg;
        public UIButton MaskBtn;
        public TextMeshProUGUI AttackLabel;
        public TextMeshProUGUI HpLabel;
        public TextMeshProUGUI RangeLabel;
        public TextMeshProUGUI DamageTypeLabel;
        public Transform BgRoot;
        public Transform EntryRoot;
        public UILabelButton UpgradeBtn;
        public UILabelButton TransBtn;
        public UILabelButton RemoveBtn;
        public TextMeshProUGUI LvLabel;
        public TextMeshProUGUI UpgradeDesLabel;
        public RectTransform UpgradeCostRoot;

        public override void InitView()
        {
            UpgradeBtn.SetString("升级");
            TransBtn.SetString("移动");
            RemoveBtn.SetString("拆除");
            UpgradeDesLabel.text = "升级消耗:";
        }

        public void SetAttack(int attack)
        {
            AttackLabel.text = $"攻击: {attack}";
        }

        public void SetHp(int hp)
        {
            HpLabel.text = $"生命: {hp}";
        }

        public void SetRange(float range)
        {
            RangeLabel.text = $"范围: {range}";
        }

        public void SetDamageType(int damageType)
        {
            // The damage type number is converted to text by TowerFunc.
            DamageTypeLabel.text = "伤害类型: " + TowerFunc.GetDamageTypeDes(damageType);
        }

        public void SetTower(int towerId)
        {
            // Level 1 is used, so the image depends only on the type; if there is no config for
            // that type, tower.Image throws on null.
            var tower = GameBase.Locator.ConfigManager.GetTower(towerId, 1);
            TowerImg.SpriteName = tower.Image;
        }

        public void SetLv(int lv)
        {
            LvLabel.text = $"Lv.{lv}";
        }

        public void SetMaxLv()
        {
            UpgradeDesLabel.text = "已满级";
        }


    }
}
