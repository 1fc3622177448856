/*
 * Shows one tower's stats as a single text block, looked up by the guid given in argument 0. The
 * text joins live values from the battlefield tower agent, the level from saved tower data and the
 * name from the level 1 tower config. Feature descriptions and percentage stats follow. Clicking
 * the mask closes the window.
 */
using System.Collections.Generic;
using cfg;
using GameBase;
using GameScripts.GameFunc;
using UI;
using UnityEngine;

namespace GameScripts.UI.UIEndless
{
    public class UIEndlessTowerInfoController : UILayerController
    {
        private UIEndlessTowerInfoView _view;
        private string _towerGuid;

        public UIEndlessTowerInfoController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIEndlessTowerInfoView";
        }

        public override void OnOpen()
        {
            _view = _viewObj.GetComponent<UIEndlessTowerInfoView>();

            _towerGuid = (string)_arguments[0];
            _view.SetInfo(GetTowerInfoText());
            _view.MaskBtn.SetClick(CloseSelf);
        }

        private string GetTowerInfoText()
        {
            string info = "";
            var towerAgent = Locator.GameManager.BattleField.GetTowerAgent(_towerGuid);
            // Without an agent for the guid the popup shows empty text.
            if (towerAgent == null)
            {
                return info;
            }

            var towerData = Locator.DataManager.GetTowerData(_towerGuid);
            // Name comes from the config row for this tower type at level 1, while the shown level
            // comes from the saved tower data.
            cfg.Tower towerConfig = Locator.ConfigManager.GetTower((int)towerAgent.TowerType, 1);
            // Lines are name, level, HP, damage, attack speed and attack range, then a blank line.
            info += towerConfig.Name + "\n";
            info += string.Format("等级：{0}\n", towerData.Level);
            info += string.Format("生命：{0}\n", towerAgent.MaxHp);
            info += string.Format("伤害：{0}\n", towerAgent.Damage);
            info += string.Format("攻击速度：{0}\n", towerAgent.AttackSpeed);
            info += string.Format("攻击范围：{0}\n", towerAgent.AttackRange);
            info += "\n";

            var skillList = towerAgent.GetFeatureList();
            // Each feature tuple's two items go to TowerFunc, giving one description line per
            // feature.
            foreach (var skillData in skillList)
            {
                var skillDes = TowerFunc.GetTowerSkillDes(skillData.Item1, skillData.Item2);
                info += skillDes + "\n";
            }

            info += "\n";

            // Fractions are scaled by 100 and floored, e.g. 0.129 becomes 12 and shows as "12%".
            int critRate = Mathf.FloorToInt(towerAgent.CritRate * 100);
            info += string.Format("暴击几率：{0}%\n", critRate);
            int critDamage = Mathf.FloorToInt(towerAgent.CritDamage * 100);
            info += string.Format("暴击伤害：{0}%\n", critDamage);

            // The last three lines show damage bonus, damage reduction and HP bonus from the
            // endless attribute set, each scaled and floored the same way.
            int damageIncrease = Mathf.FloorToInt(towerAgent.EndlessTowerAttribute.DamageIncreasePercent * 100);
            info += string.Format("伤害加成：{0}%\n", damageIncrease);
            int hitDecrease = Mathf.FloorToInt(towerAgent.EndlessTowerAttribute.HitDecreasePercent * 100);
            info += string.Format("伤害减免：{0}%\n", hitDecrease);
            int hpIncrease = Mathf.FloorToInt(towerAgent.EndlessTowerAttribute.HpIncreasePercent * 100);
            info += string.Format("血量加成：{0}%\n", hpIncrease);

            return info;
        }

        public static UIEndlessTowerInfoController CreateWindow(List<object> arguments)
        {
            return new UIEndlessTowerInfoController(arguments);
        }
    }
}
