/*
 * Loads the shipped config through ConfigManager.Init and checks several tower, endless-wave and
 * equipment-level lookups, including two calls that resolve to the same entry object and lookups
 * that return null.
 */
using System.Collections.Generic;
using GameBase;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The shipped config data set (Assets/ConfigPackage) as the game loads it.
    /// </summary>
    public class ConfigDataTests
    {
        [Fact]
        public void ConfigManagerLookupsAnswerFromTheDataSet()
        {
            var config = new ConfigManager();
            config.Init();

            // Each of tower types 1 to 6 has levels 1 and 2, uses the image "T" plus its type, and
            // has no level 3.
            for (var towerType = 1; towerType <= 6; towerType++)
            {
                Assert.Equal("T" + towerType, config.GetTower(towerType, 1).Image);
                Assert.Equal(2, config.GetTower(towerType, 2).Level);
                Assert.Null(config.GetTower(towerType, 3));
            }
            Assert.Equal(new List<int> { 1, -1 }, config.GetEndlessWave(1).WaveSpan);
            // Waves 1 and 40 resolve to the same entry object.
            Assert.Same(config.GetEndlessWave(1), config.GetEndlessWave(40));
            Assert.Equal(10, config.GetEquipLevel(1, 2).UpgradeCost[0].Count);
            // Levels 1 and 2 of equipment 1 return the same entry.
            Assert.Same(config.GetEquipLevel(1, 2), config.GetEquipLevel(1, 1));
            Assert.Equal(4, config.GetEquipLevel(1, 4).Level);
            Assert.Null(config.GetEquipLevel(2, 2));
        }
    }
}
