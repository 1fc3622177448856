/*
 * Writes a skill row's text and tints it with one fixed color when the skill is unlocked and
 * another when it is locked; each view parses the two colors once from hex strings.
 */
using GameScripts;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UITowerOperationEntryView : UIWidgetView
    {
        public TextMeshProUGUI _label;
        private readonly Color _validColor = GameUtils.HexToColor("#C3BAB3");
        private readonly Color _invalidColor = GameUtils.HexToColor("#535454");

        public void SetIsValid(bool isValid)
        {
            _label.color = isValid ? _validColor: _invalidColor;
        }

        public void SetLabel(string val)
        {
            _label.text = val;
        }
    }
}
