/*
 * Drives endless mode through GameSession command lines, the way a player would, and checks both
 * the printed screen and the JSON save the game writes. Most tests build their start by hand.
 * SavedRun shapes an ENDLESS_SAVE_DATA object, and Tower adds placed towers to it. OnSavedRun
 * stamps the given entry ids into EntryCountDic, writes the save, restarts on the same folder and
 * presses EndlessBtn. NoRunsLeftToday writes a daily count of 2 stamped now. Cells turns the
 * three-choice window's printout into one string per cell, so tests can count the offered entries
 * and read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using GameScripts;
using GameScripts.GameFunc;
using Xunit;

namespace Game.Tests
{
    public class EndlessTests
    {
        /// <summary>
        /// Maps tower names, as they appear after the build word in entry texts, to the Type
        /// numbers stored in TowerSaveDataDic. Tower calls elsewhere use the same numbers, e.g.
        /// Frost is 3 on plot 16.
        /// </summary>
        private static readonly Dictionary<string, int> TowerTypes = new Dictionary<string, int>
        {
            ["Gun"] = 1, ["Cannon"] = 2, ["Frost"] = 3, ["Pulse"] = 4,
        };

        [Fact]
        public void StartingARunPaysOneRunAndOpensTheThreeChoices()
        {
            // A fresh save shows two runs left, and nothing is charged until StartBtn is pressed.
            var game = new GameSession();
            Assert.Contains("GameCountLabel \"今日剩余次数：2\"", game.Run("click EndlessBtn", "show"));

            var screen = game.Run("click StartBtn", "show");
            Assert.Contains("UIEndlessSelectView(Clone)", screen);
            var cells = Cells(screen);
            Assert.Equal(3, cells.Count);
            Assert.All(cells, cell => Assert.Contains("建造", cell));

            // Time runs again once an entry is taken, and the save is written.
            game.Run("click Button#1", "frames 60");
            // Key 4 of COMMON_VALUE_SAVE_DATA now counts one run taken today. Key 7 of
            // TIMESTAMP_SAVE_DATA gets a stamp; ANewDayGivesTheRunsBack moves that stamp a day
            // back to reset the count.
            var save = game.ReadSave();
            Assert.Equal(1, (int)save["COMMON_VALUE_SAVE_DATA"]["Dic"]["4"]);
            Assert.NotNull(save["TIMESTAMP_SAVE_DATA"]["Dic"]["7"]);

            // The count written is the count read: the next start shows one run left.
            var next = new GameSession(game.SaveDir);
            Assert.Contains("GameCountLabel \"今日剩余次数：1\"", next.Run("click EndlessBtn", "show"));
        }

        [Fact]
        public void NoRunLeftTodayTellsThePlayerAndStartsNothing()
        {
            // Two runs are already charged for today, so StartBtn only prints a notice, and the
            // endless view stays with StartBtn still a button.
            var game = NoRunsLeftToday();
            Assert.Contains("GameCountLabel \"今日剩余次数：0\"", game.Run("click EndlessBtn", "show"));
            var screen = game.Run("click StartBtn", "show");
            Assert.Contains("Label \"今日次数已用完\"", screen);
            Assert.DoesNotContain("UIEndlessSelectView", screen);
            Assert.Contains("StartBtn [button]", screen);
        }

        [Fact]
        public void TakingAnEntryBuildsItsTowerAndTheReRollIsOnce()
        {
            var game = new GameSession();
            game.Run("click EndlessBtn", "click StartBtn");

            // The re-roll swaps in another three choices and then grays its button, so it cannot
            // be pressed again in this run.
            var screen = game.Run("click UIEndlessSelectView(Clone)/AdWatchBtn", "show");
            Assert.Contains("AdWatchBtn [button, gray]", screen);
            Assert.Equal(3, Cells(screen).Count);

            // The first cell's tower ("建造X", in either line) is the one built.
            string tower = Regex.Match(Cells(screen)[0], "建造(\\w+)").Groups[1].Value;
            // Button#1 takes the first cell, and 60 frames give the delayed save write time to
            // reach the file.
            screen = game.Run("click Button#1", "frames 60", "show");
            Assert.DoesNotContain("UIEndlessSelectView", screen);
            var towers = game.ReadSave()["ENDLESS_SAVE_DATA"]["TowerSaveDataDic"].AsObject();
            Assert.Single(towers);
            // Exactly one tower is saved, and its Type is looked up from the matched name, so a
            // cell offering Cannon expects Type 2.
            Assert.Equal(TowerTypes[tower], (int)towers.First().Value["Type"]);
            // Key 9 of AdV_WATCH_SAVE_DATA counts the one re-roll just used.
            Assert.Equal(1, (int)game.ReadSave()["AdV_WATCH_SAVE_DATA"]["Dic"]["9"]);
        }

        [Fact]
        public void ATapOnAPlotBuildsAnAllowedTowerAndATapOnATowerShowsIt()
        {
            // Gun stands on plot 12; the Cannon entry is not built yet.
            var game = OnSavedRun(SavedRun(10000, 2, 0, 0, Tower("g1", 1, 12)), 101, 102);
            // Entries 101 and 102 are taken but only the Gun one has a tower, so the battle label
            // lists Cannon x1 as still to build.
            var screen = game.Run("click ConfirmBtn", "show");
            Assert.Contains("BattleInfoLabel \"可建造防御塔：\\nCannon x1\\n\"", screen);

            // Empty plot 13 opens the build view with exactly one cell, the unbuilt Cannon. Taking
            // it clears Cannon from the label and saves a Type 2 tower on PlotId 13.
            screen = game.Run("tap plot_13", "show");
            Assert.Single(Regex.Matches(screen, "UIEndlessTowerBuildCell\\(Clone\\)"));
            screen = game.Run("click UIEndlessTowerBuildCell(Clone)/Button", "frames 60", "show");
            Assert.DoesNotContain("UIEndlessTowerBuildView", screen);
            Assert.DoesNotContain("Cannon x1", screen);
            var towers = game.ReadSave()["ENDLESS_SAVE_DATA"]["TowerSaveDataDic"].AsObject();
            Assert.Contains(towers, t => (int)t.Value["Type"] == 2 && (int)t.Value["PlotId"] == 13);

            // Nothing left to build: an empty plot opens nothing; a tower plot shows the tower.
            Assert.DoesNotContain("UIEndlessTowerBuildView", game.Run("tap plot_20", "show"));
            Assert.Contains("InfoLabel \"Gun\\n等级：1\\n生命：100\\n伤害：10\\n", game.Run("tap plot_12", "show"));
        }

        [Fact]
        public void EachLevelOfWaveExpOpensANewPick()
        {
            // Half a level of exp; the next finished wave (50 exp) makes a level.
            var game = OnSavedRun(SavedRun(10000, 3, 1, 50,
                Tower("g1", 1, 12), Tower("g2", 2, 13), Tower("g3", 3, 16), Tower("g4", 1, 17)), 101, 102, 103);
            // Confirm resumes the saved run, so the wave counter starts at the saved WaveIndex 3.
            Assert.Contains("ProgressText \"第3波\"", game.Run("click ConfirmBtn", "show"));

            // 500 sped-up frames finish wave 3, and 50 + 50 exp makes a level, which opens the
            // pick. The regex accepts wave 4 or 5 because play may have moved on before the window
            // stopped time.
            var screen = game.Run("click TimeScaleBtn", "frames 500", "show");
            Assert.Contains("UIEndlessSelectView(Clone)", screen);
            Assert.Equal(3, Cells(screen).Count);
            Assert.Matches("ProgressText \"第[45]波\"", screen);

            // The saved run holds wave 4, level 2 and exp 0: the 100 exp became exactly one level,
            // with nothing carried over.
            game.Run("click Button#1", "frames 30");
            var run = game.ReadSave()["ENDLESS_SAVE_DATA"];
            Assert.Equal(4, (int)run["WaveIndex"]);
            Assert.Equal(2, (int)run["Level"]);
            Assert.Equal(0, (int)run["Exp"]);
        }

        [Fact]
        public void QuittingAsksFirstThenShowsTheResult()
        {
            var game = new GameSession();
            // Taking the first entry leaves its tower under construction at the moment of
            // quitting.
            game.Run("click EndlessBtn", "click StartBtn", "click Button#1");

            Assert.Contains("InfoLabel \"是否退出无尽模式？\"", game.Run("click QuitBtn", "show"));
            // Cancel closes the question and leaves the run going, with QuitBtn back on screen.
            Assert.Contains("QuitBtn [button]", game.Run("click CancelBtn", "show"));

            // The tower taken is still being built: its progress bar goes with it.
            var screen = game.Run("click QuitBtn", "click ConfirmBtn", "show");
            Assert.DoesNotContain("BuildTowerProgress", screen);
            // The result reports 0 waves held and 3/3 on its ad counter. Behind it, the endless
            // view shows one of the two runs left.
            Assert.Contains("TitleLabel \"抵挡了0波敌人\"", screen);
            Assert.Contains("AdvCountLabel \"3/3\"", screen);
            Assert.Contains("StartBtn [button]", screen);
            Assert.Contains("GameCountLabel \"今日剩余次数：1\"", screen);
            // Closing the result resets the saved run to wave 0 with no towers, so nothing is
            // offered for resuming at the next visit.
            game.Run("click CloseBtn", "frames 60");
            var run = game.ReadSave()["ENDLESS_SAVE_DATA"];
            Assert.Equal(0, (int)run["WaveIndex"]);
            Assert.Empty(run["TowerSaveDataDic"].AsObject());
        }

        [Fact]
        public void WhenTheCoreFallsTheAdRevivesAndDecliningGivesTheRewardsThatAnAdDoubles()
        {
            // One hit point left and no tower: the first monster to arrive ends the run.
            var game = OnSavedRun(SavedRun(100, 2, 1, 0), 101);
            // Confirm resumes the wave 2 run, and the time scale with 500 frames lets a monster
            // reach the core. The revive question shows instead of the result.
            var screen = game.Run("click ConfirmBtn", "click TimeScaleBtn", "frames 500", "show");
            Assert.Contains("InfoLabel \"是否观看广告复活（提供一个额外的战力选项））？\"", screen);

            // Declining opens the result: 2 waves held and 10 Coin.
            screen = game.Run("click CancelBtn", "show");
            Assert.Contains("TitleLabel \"抵挡了2波敌人\"", screen);
            Assert.Contains("NameLabel \"Coin\"", screen);
            Assert.Contains("CountLabel \"10\"", screen);
            // The ad (11) doubles the result's rewards.
            Assert.Contains("text \"220\"", game.Run("click AdvRewardBtn", "click BackBtn", "show"));

            // The same fall on a fresh save, this time accepting the revive. The run returns to
            // wave 2 with the extra pick open, and the Gun entry is listed as unbuilt because the
            // saved run had no tower for it.
            game = OnSavedRun(SavedRun(100, 2, 1, 0), 101);
            game.Run("click ConfirmBtn", "click TimeScaleBtn", "frames 500");
            screen = game.Run("click ConfirmBtn", "show");
            Assert.Contains("UIEndlessSelectView(Clone)", screen);
            Assert.Contains("ProgressText \"第2波\"", screen);
            Assert.Contains("BattleInfoLabel \"可建造防御塔：\\nGun x1\\n\"", screen);

            // The extra pick is offered once: a resumed run does not offer it again.
            game.Run("click Button#1", "frames 30");
            // ReviveState 2 is written once the extra pick is taken. A restart on that save
            // resumes without reopening the pick.
            Assert.Equal(2, (int)game.ReadSave()["ENDLESS_SAVE_DATA"]["ReviveState"]);
            game = new GameSession(game.SaveDir);
            Assert.DoesNotContain("UIEndlessSelectView", game.Run("click EndlessBtn", "click ConfirmBtn", "show"));
        }

        [Fact]
        public void AFallInTheFirstWaveHasNoRunToReviveIntoAndShowsTheResult()
        {
            // A fresh run's only snapshot is at wave 0 (its first pick): the core falls in the first wave.
            var game = new GameSession();
            // Only the wave 0 snapshot from the first pick exists when the core falls, so no
            // revive is offered.
            game.Run("click EndlessBtn", "click StartBtn", "click Button#1");
            // Reaches the running game through GameBase.Locator and deals 100000 damage to the
            // agent found at the origin, ending the run without waiting for monsters.
            GameBase.Locator.GameManager.BattleField.GetMonsterTargetAgent(UnityEngine.Vector3.zero, 1f).TakeDamage(100000);
            var screen = game.Run("frames 10", "show");
            Assert.DoesNotContain("是否观看广告复活", screen);
            Assert.Contains("TitleLabel \"抵挡了0波敌人\"", screen);
        }

        [Fact]
        public void AnAdGivesAnExtraRunOnceAndBackReturnsToTheMainScreen()
        {
            var game = NoRunsLeftToday();
            // With both daily runs used, one ad run is still available.
            Assert.Contains("AdWatchCountLabel \"1/1\"", game.Run("click EndlessBtn", "show"));

            Assert.Contains("UIEndlessSelectView(Clone)", game.Run("click AdWatchBtn", "show"));
            // Button#1 takes a pick in the ad-started run, which is then quit and its result
            // closed.
            var screen = game.Run("click Button#1", "click QuitBtn", "click ConfirmBtn", "click CloseBtn", "show");
            // The ad run leaves the daily count at 0 and uses up the one ad run.
            Assert.Contains("GameCountLabel \"今日剩余次数：0\"", screen);
            Assert.Contains("AdWatchCountLabel \"0/1\"", screen);

            // A second ad press is refused with the limit notice and starts nothing.
            screen = game.Run("click AdWatchBtn", "show");
            Assert.Contains("Label \"今日观看次数已达上限\"", screen);
            Assert.DoesNotContain("UIEndlessSelectView", screen);

            // BackBtn leaves the endless view for the main screen, where energy is still 30/30.
            screen = game.Run("click BackBtn", "show");
            Assert.DoesNotContain("UIEndlessView", screen);
            Assert.Contains("EndlessBtn [button]", screen);
            Assert.Contains("text \"30/30\"", screen);
        }

        [Fact]
        public void ARunLeftOpenIsResumedAtTheNextVisit()
        {
            // Left at the revive pick: the resumed run opens that pick again.
            var game = OnSavedRun(SavedRun(5000, 2, 1, 0, 1, Tower("g1", 3, 16)), 103);
            // OnSavedRun already pressed EndlessBtn, so Show alone prints the continue question
            // that a saved open run brings up.
            var screen = game.Show();
            Assert.Contains("InfoLabel \"是否继续上次未完成的无尽模式？\"", screen);
            Assert.Contains("EndlessBtn [button]", screen);

            // Confirming resumes at wave 2, restores the Frost tower with its hp bar, and reopens
            // the pick because ReviveState is 1.
            screen = game.Run("click ConfirmBtn", "show");
            Assert.Contains("ProgressText \"第2波\"", screen);
            Assert.Contains("TowerHpBar(Clone)", screen);
            Assert.Contains("UIEndlessSelectView(Clone)", screen);
            Assert.DoesNotContain("StartBtn", screen);
            // After the pick, plot 16 shows the restored Frost tower.
            Assert.Contains("Frost", game.Run("click Button#1", "tap plot_16", "show"));
        }

        [Fact]
        public void EntriesSayWhatTheyDoAndAttributeAndSkillEntriesReachTheTowers()
        {
            // Entries 203 and 204 are saved as taken alongside Gun's build entry 101, so their
            // bonuses apply once the run resumes.
            var game = OnSavedRun(SavedRun(10000, 3, 1, 0, Tower("g1", 1, 12)), 101, 203, 204);
            // GetEntryDes builds an entry's text from its id alone; 201 and 202 are described
            // without being taken.
            Assert.Equal("建造Gun", EndlessFunc.GetEntryDes(101));
            Assert.Equal("Gun升级: 1级", EndlessFunc.GetEntryDes(201));
            Assert.Equal("基地生命值恢复: 20%", EndlessFunc.GetEntryDes(202));
            Assert.Equal("所有防御塔伤害增加: 10%", EndlessFunc.GetEntryDes(203));
            Assert.Equal("Gun增加10%攻速", EndlessFunc.GetEntryDes(204));

            // Gun's damage of 10 becomes 11 with the 10% bonus, its attack speed reads 110%, and
            // the bonus line shows 10%.
            var info = game.Run("click ConfirmBtn", "tap plot_12", "show");
            Assert.Contains("伤害：11\\n", info);
            Assert.Contains("攻速: 110%", info);
            Assert.Contains("伤害加成：10%", info);
        }

        [Fact]
        public void ANewDayGivesTheRunsBack()
        {
            var game = new GameSession();
            var save = game.ReadSave();
            // Both runs are marked used, but key 7's stamp is set one day back.
            save["COMMON_VALUE_SAVE_DATA"] = new JsonObject { ["Dic"] = new JsonObject { ["4"] = 2 } };
            save["TIMESTAMP_SAVE_DATA"]["Dic"]["7"] = GameUtils.GetUnixTimestamp(DateTime.Now.AddDays(-1)).ToString();
            game.WriteSave(save);

            game = new GameSession(game.SaveDir);
            // On restart the day change resets the count: two runs show, and after 60 frames key 4
            // is written back as 0.
            Assert.Contains("GameCountLabel \"今日剩余次数：2\"", game.Run("click EndlessBtn", "frames 60", "show"));
            Assert.Equal(0, (int)game.ReadSave()["COMMON_VALUE_SAVE_DATA"]["Dic"]["4"]);
        }

        /// <summary>Each cell of the three-choice window: its two description lines.</summary>
        private static List<string> Cells(string screen)
        {
            // DesText2 must follow DesText1 after any whitespace, and its quoted text is optional.
            // Group 2 keeps its leading space and quotes, so a cell reads 'line1| "line2"', or
            // just 'line1|' when the second line is empty.
            return Regex.Matches(screen, "DesText1 \"([^\"]*)\"\\s*DesText2( \"[^\"]*\")?")
                .Select(m => m.Groups[1].Value + "|" + m.Groups[2].Value).ToList();
        }

        private static JsonObject Tower(string guid, int type, int plot)
        {
            // Every tower starts at Level 1; the Guid also becomes its key in TowerSaveDataDic.
            return new JsonObject { ["Guid"] = guid, ["Type"] = type, ["Level"] = 1, ["PlotId"] = plot };
        }

        private static JsonObject SavedRun(int coreHp, int wave, int level, int exp, params JsonObject[] towers)
        {
            // Passes ReviveState 0 for tests that do not care about revive.
            return SavedRun(coreHp, wave, level, exp, 0, towers);
        }

        private static JsonObject SavedRun(int coreHp, int wave, int level, int exp, int reviveState, params JsonObject[] towers)
        {
            // Starts the dictionaries empty; OnSavedRun fills EntryCountDic afterwards.
            var towerDic = new JsonObject();
            foreach (var tower in towers)
            {
                // A repeated Guid overwrites the earlier tower, leaving one entry.
                towerDic[(string)tower["Guid"]] = tower;
            }
            return new JsonObject
            {
                ["CoreHp"] = coreHp, ["WaveIndex"] = wave, ["Level"] = level, ["Exp"] = exp, ["ReviveState"] = reviveState,
                ["TowerSaveDataDic"] = towerDic, ["TowerHpDic"] = new JsonObject(), ["EntryCountDic"] = new JsonObject(),
            };
        }

        /// <summary>A game whose two runs of today are used up.</summary>
        private static GameSession NoRunsLeftToday()
        {
            var game = new GameSession();
            var save = game.ReadSave();
            // Replaces COMMON_VALUE_SAVE_DATA as a whole, so other values it held are dropped.
            save["COMMON_VALUE_SAVE_DATA"] = new JsonObject { ["Dic"] = new JsonObject { ["4"] = 2 } };
            // Stamped now, so the day check keeps the count of 2 instead of resetting it.
            save["TIMESTAMP_SAVE_DATA"]["Dic"]["7"] = GameUtils.GetUnixTimestamp().ToString();
            game.WriteSave(save);
            return new GameSession(game.SaveDir);
        }

        /// <summary>A game whose save holds a run left open with these entries; the endless button is pressed.</summary>
        private static GameSession OnSavedRun(JsonObject run, params int[] entries)
        {
            var game = new GameSession();
            foreach (var entry in entries)
            {
                // Each given entry id is counted once as taken.
                run["EntryCountDic"][entry.ToString()] = 1;
            }
            var save = game.ReadSave();
            // Replaces any endless data in the fresh save with the hand-built run.
            save["ENDLESS_SAVE_DATA"] = run;
            game.WriteSave(save);
            // The restart makes the game load the written save, and pressing EndlessBtn leaves the
            // test at the endless view.
            game = new GameSession(game.SaveDir);
            game.Run("click EndlessBtn");
            return game;
        }
    }
}
