/*
 * Fills one row of the battle-result statistics with a tower's icon, name, damage and MVP marker.
 * Its argument list must hold, in order, the tower guid, the damage and the MVP flag. Inited reads
 * these after the base class has created the view object, then fills the row once.
 */
namespace GameScripts.UI.UIBattleResult
{
    public class UIBattleResultStatisticCellController : global::UI.UIWidgetController
    {
        private UIBattleResultStatisticCellView _view;

        public string _towerGuid;
        public int _damage;
        public bool _isMvp;
        
        public UIBattleResultStatisticCellController(System.Collections.Generic.List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIBattleResultStatisticCell";
        }

        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIBattleResultStatisticCellView>();
            // The casts throw if the arguments are missing, out of order or of another type.
            _towerGuid = (string)_arguments[0];
            _damage = (int)_arguments[1];
            _isMvp = (bool)_arguments[2];
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            var towerData = GameBase.Locator.DataManager.GetTowerData(_towerGuid);
            // With no tower data for the guid, the row keeps the prefab's default content.
            if (towerData == null) return;
            // The name is read from the level 1 config of the tower type.
            var tower = GameBase.Locator.ConfigManager.GetTower((int)towerData.TowerType, 1);
            
            // The sprite name is "T" plus the numeric tower type, so type 3 gives "T3".
            _view.TowerIcon.SpriteName = $"T{(int)towerData.TowerType}";
            _view.DesLabel.text = $"{tower.Name}造成伤害";
            _view.ValueLabel.text = $"{_damage}";
            _view.MvpSign.SetActive(_isMvp);
        }
    }
}
