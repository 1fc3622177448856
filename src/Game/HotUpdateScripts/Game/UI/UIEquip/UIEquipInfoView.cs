/*
 * Fills the equipment detail panel: button captions, with the equip button's caption and sprite
 * switched by whether the item is worn, and the name and type labels taken from equipment config.
 */
using UI;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using GameScripts.Enum;

namespace GameScripts.UI.UIEquip
{
    public class UIEquipInfoView : UIBaseView
    {
        public Transform ItemNode;
        public TextMeshProUGUI NameLabel;
        public TextMeshProUGUI TypeLabel;

        public Transform EntryNode;

        public UILabelButton AutoUpgradeBtn;
        public UILabelButton UpgradeBtn;
        public UILabelButton EquipBtn;
        public UIButton CloseBtn;
        public UILabelButton ResetBtn;
        public UILabelButton RefineBtn;

        public TextMeshProUGUI CostDesLabel;
        public RectTransform CostRoot;


        public void InitView(bool isEquipped)
        {
            AutoUpgradeBtn.SetString("一键升级");
            UpgradeBtn.SetString("升 级");

            string btnString = isEquipped ? "卸 下" : "装 备";
            string btnSprite = isEquipped ? "tc_anniu01" : "bg_anniu";
            EquipBtn.SetSprite(btnSprite);
            EquipBtn.SetString(btnString);
            ResetBtn.SetString("重 置");
            RefineBtn.SetString("洗 炼");
        }

        public void SetEquipId(int equipId)
        {
            var configEquip = GameBase.Locator.ConfigManager.GetEquip(equipId);
            NameLabel.text = configEquip.Name;

            // Special equipment is labelled with the name of the tower in its TowerLimit, looked
            // up with 1 as GetTower's second argument, followed by an exclusive-weapon suffix.
            // Other types take their caption from EquipTypeNameDic keyed by the type value.
            if (configEquip.Type == (int)EQUIP_TYPE.SPECIAL)
            {
                int towerId = configEquip.TowerLimit;
                cfg.Tower tower = GameBase.Locator.ConfigManager.GetTower(towerId, 1);
                TypeLabel.text = tower.Name + "-专属武器";
            }
            else
            {
                TypeLabel.text = StringConfig.EquipTypeNameDic[configEquip.Type];
            }
        }
    }
}
