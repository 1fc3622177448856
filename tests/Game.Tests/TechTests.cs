/*
 * Checks the core and tower tech screens through game sessions loaded from inline JSON saves. It
 * covers unlocking and upgrading, what each upgrade costs and when it is refused, the detail
 * panels, and effects in play: the build limit, tower damage and the core heal in battle.
 * Assertions read the screen text through Node, which here follows a path of labels so a value can
 * be tied to the panel or tower it sits under. The last test reads the core HP fill every 10
 * frames to spot a rise after the fill drops below half.
 */
using Xunit;

namespace Game.Tests
{
    public class TechTests
    {
        // Gun (type 1) on plot 1 and Cannon (type 2) on plot 2.
        private const string TwoTowers =
            "\"PLOT_SAVE_DATA\":[{\"Index\":1,\"State\":2},{\"Index\":2,\"State\":2}]," +
            "\"TOWER_SAVE_DATA\":[{\"Guid\":\"gun\",\"Type\":1,\"Level\":1,\"PlotId\":1},{\"Guid\":\"cannon\",\"Type\":2,\"Level\":1,\"PlotId\":2}]";

        [Fact]
        public void UnlockingCoreTechPaysACoreChipAndRaisesTheBuildLimit()
        {
            var game = new GameSession();
            // A new game shows a build limit of 5. One core tech upgrade raises it to 6 and sets
            // the core tech level to 1.
            Assert.Contains("BuildLimitLabel \"可建造数量:5\"", game.Show());

            game.Run("click TechBtn", "click UpgradeBtn");
            var screen = game.Show();

            Assert.Contains("CoreTechLevelLabel \"1\"", screen);
            // Node keeps the chip count check inside CoreTechPointItem, where a new game's count
            // reads 0 after this upgrade.
            Assert.Contains("Label \"0\"", Node(screen, "CoreTechPointItem"));
            Assert.Contains("BuildLimitLabel \"可建造数量:6\"", screen);
        }

        [Fact]
        public void UpgradingTowerTechRaisesTheTowersOfThatTypeOnTheField()
        {
            // Two tower chips (item 1005) at player level 2, with a Gun on plot 1 and a Cannon on
            // plot 2.
            var game = GameSession.OnSave("{" + TwoTowers + ",\"PLAYER_SAVE_DATA\":{\"Level\":2,\"Exp\":0},\"ITEM_SAVE_DATA\":[{\"Id\":1005,\"Count\":2}]}");

            // TowerRightBtn turns the tech page to Cannon before the upgrade, which leaves one
            // chip.
            game.Run("click TechBtn", "click TowerTechBtn", "click TowerRightBtn", "click UpgradeBtn", "frames 30");
            var tech = game.Show();
            Assert.Contains("TowerNameLabel \"Cannon\"", tech);
            Assert.Contains("LevelLabel \"1/1\"", Node(tech, "UITowerTechItemLeftView(Clone)"));
            Assert.Contains("Label \"1\"", Node(tech, "TowerTechPointItem"));

            game.Run("click DetailBtn", "click TowerMenu");
            var towers = game.Show();
            // Each path finds the tower's name line, then the first DamageEntry below it. Gun
            // stays at 10, and Cannon, whose tech was raised, shows 14. The Gun path relies on
            // Gun's entry coming before Cannon's on the screen.
            Assert.Contains("ValueLabel \"10\"", Node(towers, "TowerNameLabel \"Gun lv.1\"", "DamageEntry"));
            Assert.Contains("ValueLabel \"14\"", Node(towers, "TowerNameLabel \"Cannon lv.1\"", "DamageEntry"));
        }

        [Fact]
        public void TechDetailsShowTheCoreSkillsAndTheTowerTechsByTab()
        {
            var game = GameSession.OnSave("{\"PLAYER_SAVE_DATA\":{\"Level\":2,\"Exp\":0}," +
                "\"CORE_TECH_SAVE_DATA\":[{\"TechId\":1,\"State\":1},{\"TechId\":2,\"State\":1}]," +
                "\"TOWER_TECH_SAVE_DATA\":[{\"TowerType\":1,\"TechId\":1,\"Level\":2}]}");

            game.Run("click TechBtn", "click DetailBtn");
            // With core techs 1 and 2 unlocked, the core tab shows level 2 and both descriptions.
            // With Gun tech 1 at level 2, the tower tab shows level 2 adding 4.
            var core = Node(game.Show(), "UICoreTechDetailPanel(Clone)");
            Assert.Contains("LevelLabel \"2\"", core);
            Assert.Contains("DesLabel \"核心伤害免伤\"", core);
            Assert.Contains("大本营血量低于50%时，每秒回复10%最大血量，持续3秒", core);

            game.Run("click TowerTechMenu");
            var towerTech = Node(game.Show(), "UITowerTechDetailPanel(Clone)");
            Assert.Contains("LevelLabel \"2\"", towerTech);
            Assert.Contains("ValueLabel \"+4\"", towerTech);
        }

        [Fact]
        public void CoreTechStopsAtThePlayerLevelTheCostAndTheLastTech()
        {
            // Core tech 2 needs player level 2.
            var game = GameSession.OnSave("{\"ITEM_SAVE_DATA\":[{\"Id\":1004,\"Count\":3}]}");
            // With 3 core chips at player level 1, the first upgrade passes and leaves 2; the
            // second is refused for player level.
            game.Run("click TechBtn", "click UpgradeBtn", "frames 30", "click UpgradeBtn");
            var screen = game.Show();
            Assert.Contains("玩家等级不足", screen);
            Assert.Contains("CoreTechLevelLabel \"1\"", screen);
            Assert.Contains("Label \"2\"", Node(screen, "CoreTechPointItem"));

            // Level 2 but no core chip (item 1004): the upgrade is refused and the level stays at
            // 0.
            var noChip = GameSession.OnSave("{\"PLAYER_SAVE_DATA\":{\"Level\":2,\"Exp\":0},\"ITEM_SAVE_DATA\":[{\"Id\":1000,\"Count\":200}]}");
            noChip.Run("click TechBtn", "click UpgradeBtn");
            screen = noChip.Show();
            Assert.Contains("Core Chip</color> 数量不足", screen);
            Assert.Contains("CoreTechLevelLabel \"0\"", screen);

            var levelTwo = GameSession.OnSave("{\"PLAYER_SAVE_DATA\":{\"Level\":2,\"Exp\":0},\"ITEM_SAVE_DATA\":[{\"Id\":1004,\"Count\":3}]}");
            // Two upgrades use two of the three chips. The third click, after 30 frames, finds no
            // tech left and leaves one chip.
            levelTwo.Run("click TechBtn", "click UpgradeBtn", "click UpgradeBtn", "frames 30", "click UpgradeBtn");
            screen = levelTwo.Show();
            Assert.Contains("核心科技已升至最高级别", screen);
            Assert.Contains("CoreTechLevelLabel \"2\"", screen);
            Assert.Contains("Label \"1\"", Node(screen, "CoreTechPointItem"));
        }

        [Fact]
        public void TowerTechStopsAtThePlayerLevelTheCostAndTheTop()
        {
            // Gun tech 1 level 2 needs player level 2.
            var game = GameSession.OnSave("{\"ITEM_SAVE_DATA\":[{\"Id\":1005,\"Count\":3}]}");
            // With 3 tower chips and a level 1 player, the Gun tech reaches 1 of 2, and its second
            // level is refused, which leaves 2 chips.
            game.Run("click TechBtn", "click TowerTechBtn", "click UpgradeBtn", "frames 30", "click UpgradeBtn", "frames 30");
            var screen = game.Show();
            Assert.Contains("玩家等级不足", screen);
            Assert.Contains("LevelLabel \"1/2\"", screen);
            Assert.Contains("Label \"2\"", Node(screen, "TowerTechPointItem"));

            // No tower chip at level 2 keeps the Gun tech at 0/2.
            var noChip = GameSession.OnSave("{\"PLAYER_SAVE_DATA\":{\"Level\":2,\"Exp\":0},\"ITEM_SAVE_DATA\":[{\"Id\":1000,\"Count\":200}]}");
            noChip.Run("click TechBtn", "click TowerTechBtn", "click UpgradeBtn", "frames 30");
            screen = noChip.Show();
            Assert.Contains("Tower Chip</color> 数量不足", screen);
            Assert.Contains("LevelLabel \"0/2\"", screen);

            // Cannon: tech 1, then the next tech 2; at the top the button pays nothing more.
            var cannon = GameSession.OnSave("{\"PLAYER_SAVE_DATA\":{\"Level\":2,\"Exp\":0},\"ITEM_SAVE_DATA\":[{\"Id\":1005,\"Count\":3}]}");
            cannon.Run("click TechBtn", "click TowerTechBtn", "click TowerRightBtn",
                "click UpgradeBtn", "click UpgradeBtn", "click UpgradeBtn", "frames 30");
            screen = cannon.Show();
            // Both Cannon techs end at 1/1, and one of three chips remains.
            Assert.Contains("LevelLabel \"1/1\"", Node(screen, "UITowerTechItemRightView(Clone)"));
            Assert.Contains("LevelLabel \"1/1\"", Node(screen, "UITowerTechItemLeftView(Clone)"));
            Assert.Contains("Label \"1\"", Node(screen, "TowerTechPointItem"));
        }

        [Fact]
        public void TheSecondCoreTechHealsTheCoreOnceItFallsBelowHalf()
        {
            // Stage 1 with one Gun on plot 7: the core takes hits; core tech 2 heals 10% a second for 3 s below 50%.
            // Monsters spawn at drawn points: the draw is fixed, so the battle plays the same way on every run.
            UnityEngine.Random.InitState(1);
            // Builds the 28-plot JSON by hand, with only plot 7 in state 2 and a comma before
            // every entry but the first.
            var plots = "";
            for (var i = 1; i <= 28; i++)
            {
                plots += (i > 1 ? "," : "") + "{\"Index\":" + i + ",\"State\":" + (i == 7 ? 2 : 0) + "}";
            }
            // Stage 1 is saved as complete with its rewards claimed, as in the battle-loss test,
            // and core techs 1 and 2 are unlocked.
            var game = GameSession.OnSave("{\"PLAYER_SAVE_DATA\":{\"Level\":2,\"Exp\":35}," +
                "\"STAGE_SAVE_DATA\":[{\"StageIndex\":1,\"State\":4,\"RewardState1\":2,\"RewardState2\":2,\"RewardState3\":2}]," +
                "\"PLOT_SAVE_DATA\":[" + plots + "],\"TOWER_SAVE_DATA\":[{\"Guid\":\"gun\",\"Type\":1,\"Level\":1,\"PlotId\":7}]," +
                "\"CORE_TECH_SAVE_DATA\":[{\"TechId\":1,\"State\":1},{\"TechId\":2,\"State\":1}]}");
            game.Run("click StartButton", "click StartBtn");

            // last starts at full health, 1. The loop runs 10 frames per step, for at most 150
            // steps or 1500 frames, and stops once a heal is seen.
            var last = 1f;
            var healed = false;
            for (var i = 0; i < 150 && !healed; i++)
            {
                var bar = Node(game.Run("frames 10", "show"), "CoreHpBar(Clone)", "ValueImage");
                // A bar with no fill marker counts as full. Otherwise the number after "[fill " is
                // parsed, with the closing bracket and line ends trimmed.
                var fill = bar.Contains("[fill ") ? float.Parse(bar.Substring(bar.IndexOf("[fill ") + 6).TrimEnd(']', '\r', '\n')) : 1f;
                // A heal is any rise from a reading below half: 0.42 then 0.52 counts, while 0.6
                // then 0.7 does not.
                healed = last < 0.5f && fill > last;
                last = fill;
            }
            Assert.True(healed);
        }

        // The shown node whose line starts with the last of the given texts, each looked for below the
        // line of the one before it: that line and the lines indented under it.
        private static string Node(string screen, params string[] path)
        {
            var lines = screen.Split('\n');
            int start = 0;
            int depth = 0;
            foreach (var name in path)
            {
                // Each name is looked for starting at the line of the previous match, that line
                // included, so the path narrows down the screen. The depth that bounds the block
                // is the indent of the last match.
                while (start < lines.Length && !lines[start].TrimStart().StartsWith(name))
                {
                    start++;
                }
                Assert.True(start < lines.Length, "not on screen: " + name);
                depth = lines[start].Length - lines[start].TrimStart().Length;
            }
            int end = start + 1;
            // Keeps the lines indented deeper than the last match, so the block ends at the first
            // line at its depth or shallower.
            while (end < lines.Length && lines[end].Length - lines[end].TrimStart().Length > depth)
            {
                end++;
            }
            return string.Join("\n", lines, start, end - start);
        }
    }
}
