/*
 * Inspector-assigned widgets of one battle-result statistic row: tower icon, MVP marker,
 * description label and damage value label.
 */
using TMPro;
using UI;
using UnityEngine;

namespace GameScripts.UI.UIBattleResult
{
    public class UIBattleResultStatisticCellView : UIBaseView
    {
        public UIImage TowerIcon;
        public GameObject MvpSign;
        public TextMeshProUGUI DesLabel;
        public TextMeshProUGUI ValueLabel;
    }
}
