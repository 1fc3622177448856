/*
 * Tower detail card view that exposes an icon, a name label and six stat entries. The entries are
 * health, defence, damage, attack speed, range and special ability. It has no behaviour of its
 * own.
 */
using TMPro;
using UI;
using UnityEngine.UI;

namespace GameScripts.UI.UITech
{
    public class UITowerDetailCellView : UIBaseView
    {
        public UIImage TowerIcon;
        public TextMeshProUGUI TowerNameLabel;
        
        public UITowerTechDetailEntryView HpEntry;                      //生命值
        public UITowerTechDetailEntryView DefenceEntry;                 //防御值
        public UITowerTechDetailEntryView DamageEntry;                  //伤害
        public UITowerTechDetailEntryView AttackSpeedEntry;             //攻击速度
        public UITowerTechDetailEntryView RangeEntry;                   //攻击范围
        public UITowerTechDetailEntryView SkillEntry;                   //特殊能力
    }
}
