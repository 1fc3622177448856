/*
 * Drives a GameSession with scripted commands ("tap", "click", "frames", "show") through the base
 * between battles, and checks the rendered screen text, the JSON save and the live DataManager.
 * Most tests start from StartWith, which writes a save of 28 plots and the given towers and starts
 * a game on it. Save checks come only after SaveSettles frames, because the write happens after a
 * delay. Data() reads the DataManager of whichever game was started last, so a test that starts a
 * new game reads the new one from then on.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The base between battles: a foundation, a tower built, upgraded, moved and removed on the plots,
    /// and the first-time guide; each started by a tap on a plot.
    /// </summary>
    public class BaseBuildingTests
    {
        // Frames that let a change reach the save file (the game saves 0.5 s after the last change).
        private const string SaveSettles = "frames 40";

        [Fact]
        public void TheGuideLeadsAFirstTimePlayerFromFoundationToTower()
        {
            // A fresh game on a default save, which holds 200 coins.
            var game = new GameSession();

            // Sixty frames let the guide panel appear before its InfoLabel is read.
            game.Run("click StartButton", "frames 60");
            Assert.Contains("InfoLabel \"选择一个空地建造地基\"", game.Show());

            var screen = game.Run("tap plot_1", "show");
            // The first foundation costs 10 coins. After confirming, the coin text reads 190,
            // which is 200 minus 10.
            Assert.Contains("需要Coin 10个(拥有200个)", screen);
            game.Run("click ConfirmBtn", "frames 120");
            screen = game.Show();
            Assert.Contains("TipsLabel \"可建造防御塔\"", screen);
            Assert.Contains("text \"190\"", screen);

            screen = game.Run("tap plot_1", "show");
            Assert.Contains("NameLabel \"Gun\"", screen);
            // With no tower yet built, all 5 of the 5 build slots are free.
            Assert.Contains("LimitLabel \"剩余可建造数量：(5/5)\"", screen);
            // The first cell is the Gun. The 300 frames let the guide advance to its last step.
            game.Run("click UIBuildTowerCell(Clone)/Btn", "click ConfirmBtn", "frames 300");
            Assert.Contains("InfoLabel \"开始战斗吧\"", game.Show());
        }

        [Fact]
        public void ASecondFoundationCostsTheNextRowAndIsSaved()
        {
            // StartWith gives a plot holding a tower state 2 even when it is also listed as a
            // foundation. Plot 1 therefore already holds t1, and plot 2 is the one to build on.
            var game = StartWith(1, 100, 3, new[] { 1 }, ("t1", 1, 1, 1));

            var screen = game.Run("tap plot_2", "show");
            // The second foundation costs 20 coins. After confirming, 100 minus 20 leaves 80, and
            // the save shows plot 2 in state 1.
            Assert.Contains("需要Coin 20个(拥有100个)", screen);
            game.Run("click ConfirmBtn", SaveSettles);

            Assert.Contains("text \"80\"", game.Show());
            var save = game.ReadSave();
            Assert.Equal(1, PlotState(save, 2));
            Assert.Equal(80, ItemCount(save, 1000));
        }

        [Fact]
        public void APlayerOfLevel3BuildsACannonForOneBlueprint()
        {
            // Level 3 with 4 blueprints. Plot 2 is a foundation and t1 stands on plot 1, so one of
            // the 5 slots is taken (4/5).
            var game = StartWith(3, 100, 4, new[] { 2 }, ("t1", 1, 1, 1));

            var screen = game.Run("tap plot_2", "show");
            Assert.Contains("NameLabel \"Cannon\"", screen);
            Assert.Contains("NameLabel \"Storm\"", screen);
            Assert.Contains("ItemLabel \"当前拥有：4 Blueprint\"", screen);
            Assert.Contains("LimitLabel \"剩余可建造数量：(4/5)\"", screen);
            // "#2" picks the second cell, the Cannon. The save must then show type 2 at level 1 on
            // plot 2, with the plot in state 2 and the blueprints cut from 4 to 3.
            game.Run("click UIBuildTowerCell(Clone)/Btn#2", "click ConfirmBtn", SaveSettles);

            var save = game.ReadSave();
            var cannon = save["TOWER_SAVE_DATA"].AsArray().Single(t => (int)t["PlotId"] == 2);
            Assert.Equal(2, (int)cannon["Type"]);
            Assert.Equal(1, (int)cannon["Level"]);
            Assert.Equal(2, PlotState(save, 2));
            Assert.Equal(3, ItemCount(save, 1006));
        }

        [Fact]
        public void UpgradingATowerPaysItsCostAndRaisesItsLevel()
        {
            // A Gun (type 1) on plot 1 and a type 5 tower on plot 2, with 120 coins and no free
            // foundation.
            var game = StartWith(1, 120, 3, new int[0], ("t1", 1, 1, 1), ("t5", 5, 1, 2));

            // The Laser deals electric damage (damage type 5).
            Assert.Contains("DamageTypeLabel \"伤害类型: 电磁\"", game.Run("tap plot_2", "show"));

            // MaskBtn closes the panel of plot 2 before plot 1 is tapped.
            var screen = game.Run("click MaskBtn", "tap plot_1", "show");
            Assert.Contains("LvLabel \"Lv.1\"", screen);
            Assert.Contains("AttackLabel \"攻击: 10\"", screen);
            Assert.Contains("HpLabel \"生命: 100\"", screen);
            Assert.Contains("RangeLabel \"范围: 3\"", screen);
            // "120/50" pairs the coins owned with the upgrade cost. The upgrade leaves 120 minus
            // 50, which is 70.
            Assert.Contains("120/50", screen);

            screen = game.Run("click UpgradeBtn", "show");
            Assert.Contains("LvLabel \"Lv.2\"", screen);
            Assert.Contains("AttackLabel \"攻击: 15\"", screen);
            Assert.Contains("HpLabel \"生命: 150\"", screen);
            // Level 2 is already the top level here, so the upgrade text reads "已满级".
            Assert.Contains("UpgradeDesLabel \"已满级\"", screen);
            Assert.Contains("text \"70\"", screen);
            game.Run(SaveSettles);
            // Index 0 is t1, because StartWith writes the towers in the order they are passed.
            Assert.Equal(2, (int)game.ReadSave()["TOWER_SAVE_DATA"][0]["Level"]);
        }

        [Fact]
        public void MovingATowerSwapsItsPlotWithTheChosenFoundation()
        {
            // A level 2 tower on plot 1, and plot 5 as the only foundation.
            var game = StartWith(1, 100, 3, new[] { 5 }, ("t1", 1, 2, 1));

            game.Run("tap plot_1", "click TransBtn");
            Assert.Contains("InfoLabel \"选择要移动到的位置\"", game.Show());
            // The move window holds one button, the one for plot 5. After the move, the tower
            // keeps its level, plot 1 drops back to a foundation (1) and plot 5 becomes a tower
            // plot (2).
            game.Run("click UITowerTransBtn(Clone)/TransBtn", SaveSettles);

            var save = game.ReadSave();
            Assert.Equal(5, (int)save["TOWER_SAVE_DATA"][0]["PlotId"]);
            Assert.Equal(2, (int)save["TOWER_SAVE_DATA"][0]["Level"]);
            Assert.Equal(1, PlotState(save, 1));
            Assert.Equal(2, PlotState(save, 5));
            var screen = game.Run("tap plot_5", "show");
            Assert.Contains("LvLabel \"Lv.2\"", screen);
        }

        [Fact]
        public void RemovingATowerGivesBackEveryLevelCost()
        {
            // A level 2 tower on plot 3, with 100 coins and 2 blueprints.
            var game = StartWith(1, 100, 2, new int[0], ("t1", 1, 2, 3));

            game.Run("tap plot_3", "click RemoveBtn");
            Assert.Contains("InfoLabel \"确定是否移除该防御塔并返还所有资源？\"", game.Show());
            game.Run("click ConfirmBtn", SaveSettles);

            // The refund brings the counts to 150 coins and 3 blueprints, so the two levels paid
            // back 50 coins and 1 blueprint. The plot returns to a foundation and all 5 slots are
            // free again.
            Assert.Contains("text \"150\"", game.Show());
            Assert.Contains("BuildLimitLabel \"可建造数量:5\"", game.Show());
            var save = game.ReadSave();
            Assert.Empty(save["TOWER_SAVE_DATA"].AsArray());
            Assert.Equal(1, PlotState(save, 3));
            Assert.Equal(150, ItemCount(save, 1000));
            Assert.Equal(3, ItemCount(save, 1006));
        }

        [Fact]
        public void BuildingIsRefusedWithANoticeAndNothingIsPaid()
        {
            // Too few coins for the first foundation (10).
            var game = StartWith(1, 5, 3, new int[0]);
            // Plot 4 is empty, and the 10-coin foundation is refused with only 5 coins. The coin
            // text stays at 5.
            var screen = game.Run("tap plot_4", "click ConfirmBtn", "show");
            Assert.Contains("Label \"<color=#FF2323>Coin</color> 数量不足\"", screen);
            Assert.Contains("text \"5\"", screen);
            // Data() reads the DataManager of this latest game, so the plot check holds no matter
            // what the screen shows.
            Assert.Equal(PLOT_EMPTY, (int)Data().GetPlotState(4));

            // Confirm with no tower picked; then a second Gun past the type limit of level 1 (2).
            game = StartWith(1, 100, 3, new[] { 3 }, ("t1", 1, 1, 1), ("t2", 1, 1, 2));
            // Confirming before any cell is picked gives the "pick a tower" notice.
            screen = game.Run("tap plot_3", "click ConfirmBtn", "show");
            Assert.Contains("Label \"请选择一个塔\"", screen);
            // The first cell is the Gun, and t1 and t2 are already Guns. Thirty frames let the
            // notice show, and the 3 blueprints stay unspent.
            screen = game.Run("click UIBuildTowerCell(Clone)/Btn", "click ConfirmBtn", "frames 30", "show");
            Assert.Contains("Label \"该类型防御塔数量已达上限\"", screen);
            Assert.Equal(3, Data().GetItemValueCount(1006));

            // Five towers: the limit of a core without tech.
            game = StartWith(3, 100, 3, new[] { 6 },
                ("t1", 1, 1, 1), ("t2", 1, 1, 2), ("t3", 2, 1, 3), ("t4", 3, 1, 4), ("t5", 4, 1, 5));
            // Five towers fill all 5 slots, so 0/5 are left.
            screen = game.Run("tap plot_6", "show");
            Assert.Contains("LimitLabel \"剩余可建造数量：(0/5)\"", screen);
            // "#6" is the sixth cell. The build is refused, plot 6 stays a foundation and no
            // blueprint is spent.
            screen = game.Run("click UIBuildTowerCell(Clone)/Btn#6", "click ConfirmBtn", "show");
            Assert.Contains("Label \"防御塔数量已达上限\"", screen);
            Assert.Equal(PLOT_FOUNDATION, (int)Data().GetPlotState(6));
            Assert.Equal(3, Data().GetItemValueCount(1006));
        }

        [Fact]
        public void ATopLevelTowerIsNotUpgradedAndATowerMovesOnlyOntoAFoundation()
        {
            // t1 is at level 2, the top. t2 stands on plot 2, plot 5 is a foundation, and plot 6
            // is empty.
            var game = StartWith(1, 100, 3, new[] { 5 }, ("t1", 1, 2, 1), ("t2", 1, 1, 2));

            var screen = game.Run("tap plot_1", "click UpgradeBtn", "show");
            Assert.Contains("Label \"防御塔已到达最高等级\"", screen);
            Assert.Contains("LvLabel \"Lv.2\"", screen);
            // The coins stay at 100, so nothing is paid for the refused upgrade.
            Assert.Contains("text \"100\"", screen);

            // The move window lists foundations only: plot 5, not the empty plot 6 nor the tower plot 2.
            screen = game.Run("click TransBtn", "show");
            // Exactly one screen line is a move button, the one for plot 5.
            Assert.Single(screen.Split('\n'), line => line.Trim() == "UITowerTransBtn(Clone)");
            game.Run("click UITowerTransView(Clone)/MaskBtn");
            var data = Data();
            // The move is called on the DataManager directly. Both a tower plot (2) and an empty
            // plot (6) return false, and after 60 frames the notice shows and both towers keep
            // their plots.
            Assert.False(data.TransTowerOperation("t1", 2));
            Assert.False(data.TransTowerOperation("t1", 6));
            screen = game.Run("frames 60", "show");
            Assert.Contains("Label \"该地块不可移动\"", screen);
            Assert.Equal(1, data.GetTowerData("t1").Plot);
            Assert.Equal(2, data.GetTowerData("t2").Plot);
        }

        [Fact]
        public void TheGuideShowsOnlyOnStageOneOutsideBattle()
        {
            // One tower, on plot 7, with stage data absent from the save.
            var game = StartWith(1, 100, 3, new int[0], ("t1", 1, 1, 7));
            game.Run("click StartButton", "frames 60");
            Assert.Contains("InfoLabel \"开始战斗吧\"", game.Show());
            game.Run("click StartBtn");
            // Once battle starts, the guide panel is gone from the screen.
            Assert.DoesNotContain("UIGuidePanelView", game.Show());

            // Stage 1 won: stage 2 is open, and the deploy shows no guide.
            game = StartWith(1, 100, 3, new int[0], ("t1", 1, 1, 7));
            // Rewrites the save so that stage 1 has state 2, then restarts on the same SaveDir so
            // the new session loads the edited save.
            var save = game.ReadSave();
            save["STAGE_SAVE_DATA"] = new JsonArray(new JsonObject { ["StageIndex"] = 1, ["State"] = 2 });
            game.WriteSave(save);
            game = new GameSession(game.SaveDir);
            game.Run("click StartButton", "frames 60");
            var screen = game.Show();
            Assert.Contains("UIDeployPanel(Clone)", screen);
            Assert.DoesNotContain("UIGuidePanelView", screen);
        }

        /// <summary>
        /// Plot states used in saves and checks. A tower plot is written as the literal 2.
        /// </summary>
        private const int PLOT_EMPTY = 0;
        private const int PLOT_FOUNDATION = 1;

        /// <summary>
        /// A game started on a save: the player's level, coins (1000) and blueprints (1006), the foundation
        /// plots and the towers (guid, type, level, plot) on the 28 plots.
        /// </summary>
        private static GameSession StartWith(int level, int coins, int blueprints, int[] foundations,
            params (string Guid, int Type, int Level, int Plot)[] towers)
        {
            // Plot indices run from 1 to 28 inclusive, and each plot is written once.
            var plots = new JsonArray();
            for (int i = 1; i <= 28; i++)
            {
                // A tower outranks the foundation list, so a plot found in both is saved as 2.
                int state = towers.Any(t => t.Plot == i) ? 2 : foundations.Contains(i) ? PLOT_FOUNDATION : PLOT_EMPTY;
                plots.Add(new JsonObject { ["Index"] = i, ["State"] = state });
            }
            var towerList = new JsonArray();
            foreach (var t in towers)
            {
                towerList.Add(new JsonObject { ["Guid"] = t.Guid, ["Type"] = t.Type, ["Level"] = t.Level, ["PlotId"] = t.Plot });
            }
            // Items 1003 and 1001 get fixed counts of 30 and 100, and Exp starts at 0. Save
            // sections not written here are left to the game.
            var save = new JsonObject
            {
                ["PLAYER_SAVE_DATA"] = new JsonObject { ["Level"] = level, ["Exp"] = 0 },
                ["ITEM_SAVE_DATA"] = new JsonArray(
                    new JsonObject { ["Id"] = 1003, ["Count"] = 30 },
                    new JsonObject { ["Id"] = 1000, ["Count"] = coins },
                    new JsonObject { ["Id"] = 1001, ["Count"] = 100 },
                    new JsonObject { ["Id"] = 1006, ["Count"] = blueprints }),
                ["PLOT_SAVE_DATA"] = plots,
                ["TOWER_SAVE_DATA"] = towerList,
            };
            return GameSession.OnSave(save.ToJsonString());
        }

        /// <summary>
        /// The DataManager the Locator holds now, which belongs to the session started last.
        /// </summary>
        private static GameBase.DataManager Data() => GameBase.Locator.DataManager;

        /// <summary>
        /// Single throws unless exactly one plot has that Index, so a missing or repeated plot
        /// fails the test.
        /// </summary>
        private static int PlotState(JsonObject save, int plot) =>
            (int)save["PLOT_SAVE_DATA"].AsArray().Single(p => (int)p["Index"] == plot)["State"];

        /// <summary>
        /// Likewise fails unless exactly one item has that Id.
        /// </summary>
        private static int ItemCount(JsonObject save, int itemId) =>
            (int)save["ITEM_SAVE_DATA"].AsArray().Single(i => (int)i["Id"] == itemId)["Count"];
    }
}
