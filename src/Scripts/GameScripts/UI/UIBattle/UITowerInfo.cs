/*
 * Shows a tower's level as plain text in a TextMeshPro label assigned in the Unity inspector.
 */
using TMPro;
using UnityEngine;

namespace GameScripts.UI.UIBattle
{
    public class UITowerInfo : MonoBehaviour
    {
        public TextMeshProUGUI LevelLabel;

        private int _level;

        public void SetLevel(int level)
        {
            LevelLabel.text = level.ToString();
        }
    }
}
