using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using cfg;
using GameBase;
using SimpleJSON;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The shipped config data set (Assets/ConfigPackage) as the game loads it.
    /// </summary>
    public class ConfigDataTests
    {
        private static string FindConfigPackage()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var folder = Path.Combine(dir.FullName, "Assets", "ConfigPackage");
                if (Directory.Exists(folder))
                {
                    return folder;
                }
            }
            throw new DirectoryNotFoundException("Assets/ConfigPackage");
        }

        private static void AssertUnique<T, TKey>(List<T> rows, Func<T, TKey> key)
        {
            Assert.Equal(rows.Count, rows.Select(key).Distinct().Count());
        }

        [Fact]
        public void ShippedDataSetLoadsThroughTables()
        {
            var folder = FindConfigPackage();
            var loaded = new List<string>();
            // Same shape as ConfigManager.LoadJson: the file's bytes as UTF-8, parsed by SimpleJSON.
            // A broken file, a missing key or a duplicate id of a keyed table throws here.
            var tables = new Tables(file =>
            {
                loaded.Add(file);
                return JSON.Parse(Encoding.UTF8.GetString(File.ReadAllBytes(Path.Combine(folder, file + ".json"))));
            });

            Assert.Equal(34, loaded.Distinct().Count());
            Assert.Equal(loaded.OrderBy(name => name), Directory.GetFiles(folder, "*.json").Select(Path.GetFileNameWithoutExtension).OrderBy(name => name));
            // The list tables have no key of their own: their rows must not repeat either.
            AssertUnique(tables.TBTower.DataList, row => (row.Type, row.Level));
            AssertUnique(tables.TBWave.DataList, row => (row.StageId, row.Index));
            AssertUnique(tables.TBTowerTech.DataList, row => (row.TowerType, row.Id, row.Level));
            AssertUnique(tables.TBEquipLevel.DataList, row => (row.Type, row.Level));
        }

        [Fact]
        public void ConfigManagerLookupsAnswerFromTheDataSet()
        {
            var config = new ConfigManager();
            config.Init();

            for (var towerType = 1; towerType <= 6; towerType++)
            {
                Assert.Equal("T" + towerType, config.GetTower(towerType, 1).Image);
                Assert.Equal(2, config.GetTower(towerType, 2).Level);
                Assert.Null(config.GetTower(towerType, 3));
            }
            Assert.Equal(new List<int> { 1, -1 }, config.GetEndlessWave(1).WaveSpan);
            Assert.Same(config.GetEndlessWave(1), config.GetEndlessWave(40));
            Assert.Equal(10, config.GetEquipLevel(1, 2).UpgradeCost[0].Count);
            Assert.Same(config.GetEquipLevel(1, 2), config.GetEquipLevel(1, 1));
            Assert.Equal(4, config.GetEquipLevel(1, 4).Level);
            Assert.Null(config.GetEquipLevel(2, 2));
        }
    }
}
