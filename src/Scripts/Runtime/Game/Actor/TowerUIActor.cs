/*
 * Shows a tower's HP bar through the ProgressBar base, using the TowerHpBar prefab. It forwards
 * the tower's level to the UITowerInfo component on the loaded object.
 */
using GameScripts.UI.UIBattle;
using UnityEngine;

namespace GameScripts.GameActor
{
    public class TowerUIActor : ProgressBar
    {
        private UITowerInfo _towerInfo;
        private int _level = 0;
        protected override void SetPrefabPath()
        {
            PrefabPath = "TowerHpBar";
        }
        protected override void Inited()
        {
            base.Inited();
            _towerInfo = ActorObject.GetComponent<UITowerInfo>();
            InnerSetLevel();
        }
        
        public void SetLevel(int level)
        {
            _level = level;
            InnerSetLevel();
        }

        /// <summary>
        /// Called from both SetLevel and Inited. For example, SetLevel(3) before loading stores 3
        /// and stops at the IsLoaded check, then Inited pushes 3 if IsLoaded is true by then. A
        /// level of 0 or less is stored but never pushed.
        /// </summary>
        private void InnerSetLevel()
        {
            if (_level <= 0)
            {
                return;
            }

            if (!IsLoaded)
            {
                return;
            }
            _towerInfo.SetLevel(_level);
        }
    }
}
