/*
 * Saves the level of one tech, identified by tower type and tech id together.
 */
namespace GameScripts.GameData
{
    public struct TowerTechSaveData
    {
        public int TowerType;
        public int TechId;
        public int Level;

        public TowerTechSaveData(int towerType, int techId, int level)
        {
            TowerType = towerType;
            TechId = techId;
            Level = level;
        }
    }

}
