/*
 * Plays stage choice, star rewards, the start checks, whole battles to a win or a loss, battle
 * speed, the doubled reward, sweeping and player level-ups through game sessions. It asserts on
 * the shown screen text, on Unity's Time.timeScale and on the JSON save read back with ReadSave.
 * StartOn sets up each test: it opens a first session, rewrites its save with a fixed item list
 * plus the test's edit, and starts a second session on the same save folder. RunUntil and
 * CollectShows advance the game 30 frames at a time and gather every screen seen, since results
 * and notices come and go over frames.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Game.Tests
{
    public class StageBattleTests
    {
        // Choose a stage, claim its star rewards (J3).
        [Fact]
        public void TheArrowsStopAtTheOpenedStagesAndAReachedStarRewardPaysOnce()
        {
            // Stage 1 is saved with state 3 and reward states 1, 1 and 0. The choice opens on
            // Lair, so Meadow is the saved stage and Lair is the next one.
            var game = StartOn(save => SetStages(save, (1, 3, 1, 1, 0)));
            Assert.Contains("StageLabel \"Lair\"", game.Show());

            // Right does not move past Lair, the last opened stage.
            game.Run("click RightButton");
            Assert.Contains("StageLabel \"Lair\"", game.Show());

            game.Run("click LeftButton", "frames 10");
            var screen = game.Show();
            Assert.Contains("StageLabel \"Meadow\"", screen);
            // Reward states 1 and 0 show as the claimable and unfinished labels, in the order that
            // RewardStates reads them.
            Assert.Equal(new[] { "可领取", "可领取", "未完成" }, RewardStates(screen));

            // Claiming the first two rewards saves both as state 2. Between them they pay 50 coins
            // (200 to 250) and one more of item 1004 (1 to 2).
            game.Run("click Reward1/Btn", "frames 30", "click Reward2/Btn", "frames 40");
            screen = game.Show();
            Assert.Equal(new[] { "已领取", "已领取", "未完成" }, RewardStates(screen));
            Assert.Contains("text \"250\"", screen);
            var save = game.ReadSave();
            Assert.Equal(250, ItemCount(save, 1000));
            Assert.Equal(2, ItemCount(save, 1004));
            var stage = (JsonObject)save["STAGE_SAVE_DATA"][0];
            Assert.Equal(2, (int)stage["RewardState1"]);
            Assert.Equal(2, (int)stage["RewardState2"]);

            // A reward already claimed and one not yet reached each bring only their notice, and
            // the coins stay at 250.
            game.Run("click Reward1/Btn", "frames 30");
            Assert.Contains("Label \"奖励已领取\"", game.Show());
            game.Run("click Reward3/Btn", "frames 30");
            Assert.Contains("Label \"目标未完成\"", game.Show());
            Assert.Equal(250, ItemCount(game.ReadSave(), 1000));
        }

        // Deploy and start (J9): the mistakes named.
        [Fact]
        public void AStageStartsOnlyWithATowerAndEnoughEnergy()
        {
            var game = new GameSession();
            // A new game has no tower, so the start is refused with a notice and the start button
            // stays live.
            game.Run("click StartButton", "click StartBtn", "frames 30");
            var screen = game.Show();
            Assert.Contains("Label \"请先建造防御塔。\"", screen);
            Assert.Contains("StartBtn [button]", screen);
            Assert.DoesNotContain("UIStageProgress", screen);

            // Back to the stage choice while the background fades: the background and its mask come back whole.
            game.Run("click BackBtn", "frames 10");
            // Finds UIMainView under the UIRoot root object to read the alpha of both images
            // directly. Both must be fully opaque after 10 frames.
            var main = UnityEngine.EngineLoop.Roots.First(root => root.name == "UIRoot").GetComponentInChildren<UI.UIMainView>();
            Assert.Equal((1f, 1f), (main.Bg.color.a, main.BgMask.color.a));

            // A tower on plot 7 but only 3 of item 1003 sends the start to the energy purchase
            // window at 3/30 instead of into battle.
            game = StartOn(save =>
            {
                AddTower(save, 7);
                SetItem(save, 1003, 3);
            });
            game.Run("click StartButton", "click StartBtn");
            screen = game.Show();
            Assert.Contains("UIEnergyPurchaseView(Clone)", screen);
            Assert.Contains("text \"3/30\"", screen);
            Assert.DoesNotContain("UIStageProgress", screen);
        }

        // Build a tower, deploy, play to a win (J9, J10), with the level-up (J28) and kill counts (J29).
        [Fact]
        public void AWonStageSavesItsStarsOpensTheNextAndPaysRewardsExpAndKills()
        {
            var game = new GameSession();
            // From a new game, plot 7 is tapped twice, with a confirm each time and the tower cell
            // picked on the second tap. The 150- and 200-frame waits come before the next command.
            game.Run("tap plot_7", "click ConfirmBtn", "frames 150",
                "tap plot_7", "click UIBuildTowerCell(Clone)/Btn", "click ConfirmBtn", "frames 200");
            game.Run("click StartButton", "click StartBtn");
            var screen = game.Show();
            // Starting takes energy from 30 to 25 and shows wave progress 0/2, speed 1 and the
            // core HP bar.
            Assert.Contains("text \"25/30\"", screen);
            Assert.Contains("ProgressText \"0/2\"", screen);
            Assert.Contains("Text \"1倍速\"", screen);
            Assert.Contains("CoreHpBar(Clone)", screen);

            // The screens seen while waiting for the win are joined with eight more half seconds
            // of screens, which catch the unlock and level-up notices that follow.
            var shows = RunUntil(game, "战斗胜利", 3000) + CollectShows(game, 8);
            Assert.Contains("Label \"解锁防御塔<color=#00B416>Cannon</color>\"", shows);
            Assert.Contains("Label \"玩家等级提升至2级\"", shows);
            screen = game.Show();
            Assert.Contains("DesLabel \"Gun造成伤害\"", screen);
            Assert.Contains("NameLabel \"Exp\"", screen);
            // The result panel lists the damage description and 35 exp.
            Assert.Contains("CountLabel \"35\"", screen);

            // Confirming closes the result and returns to stage choice on Lair, the stage the win
            // opened, with the player at level 2.
            game.Run("click ConfirmBtn", "frames 40");
            screen = game.Show();
            Assert.DoesNotContain("UIBattleResultView", screen);
            Assert.Contains("StageLabel \"Lair\"", screen);
            Assert.Contains("LevelLabel \"2\"", screen);

            var save = game.ReadSave();
            var stage = (JsonObject)save["STAGE_SAVE_DATA"][0];
            // The won stage 1 is saved with State at least 2 and its first star reward claimable.
            // The coins are only bounded from below, at 210.
            Assert.Equal(1, (int)stage["StageIndex"]);
            Assert.True((int)stage["State"] >= 2);
            Assert.Equal(1, (int)stage["RewardState1"]);
            Assert.Equal(2, (int)save["PLAYER_SAVE_DATA"]["Level"]);
            Assert.Equal(35, (int)save["PLAYER_SAVE_DATA"]["Exp"]);
            Assert.True(ItemCount(save, 1000) >= 210);
            // The achievement and gallery counts, keyed by id, must match what this one battle
            // with a tower on plot 7 produces.
            Assert.Equal(4, (int)save["ACHIEVEMENT_SAVE_DATA"]["Dic"]["1"]);
            Assert.Equal(1, (int)save["ACHIEVEMENT_SAVE_DATA"]["Dic"]["4"]);
            Assert.Equal(1, (int)save["ACHIEVEMENT_SAVE_DATA"]["StateDic"]["2"]);
            Assert.Equal(4, (int)save["GALLERY_SAVE_DATA"]["Dic"]["1"]);
        }

        // Play to a loss (J10).
        [Fact]
        public void AStageTooStrongForTheTowersIsLostWhenTheCoreFalls()
        {
            var game = StartOn(save =>
            {
                // Stage 1 is complete with all its rewards claimed, and one level 1 tower stands
                // on plot 7. The start panel shows a 20% physical damage reduction for monsters.
                SetStages(save, (1, 4, 2, 2, 2));
                AddTower(save, 7);
                save["PLAYER_SAVE_DATA"] = new JsonObject { ["Level"] = 2, ["Exp"] = 35 };
            });
            game.Run("click StartButton", "click StartBtn");
            Assert.Contains("怪物受到物理伤害减少: 20%", game.Show());

            // Allows up to 4000 frames for the loss. The low HP mask must appear on some screen
            // along the way and be gone after the confirm.
            var shows = RunUntil(game, "战斗失败", 4000);
            Assert.Contains("UILowHpMask(Clone)", shows);
            game.Run("click ConfirmBtn", "frames 40");
            var screen = game.Show();
            Assert.Contains("StageLabel \"Lair\"", screen);
            Assert.DoesNotContain("UILowHpMask", screen);

            var save = game.ReadSave();
            // A loss adds no stage entry, so only stage 1 stays saved, and achievement 2 counts
            // one.
            Assert.Single(save["STAGE_SAVE_DATA"].AsArray());
            Assert.Equal(1, (int)save["ACHIEVEMENT_SAVE_DATA"]["Dic"]["2"]);
        }

        // Battle speed and triple speed by ad (J11).
        [Fact]
        public void TheSpeedButtonSwitchesOneAndTwoAndTheAdGivesTripleSpeedWithACountdown()
        {
            var game = StartOn(save => AddTower(save, 7));
            game.Run("click StartButton", "click StartBtn");
            // timeScale follows the speed button: 1, then 2, back to 1, and the last click leaves
            // it at 2 before the ad.
            Assert.Contains("Text \"1倍速\"", game.Show());
            Assert.Equal(1f, UnityEngine.Time.timeScale);

            game.Run("click TimeScaleBtn");
            Assert.Contains("Text \"2倍速\"", game.Show());
            Assert.Equal(2f, UnityEngine.Time.timeScale);
            game.Run("click TimeScaleBtn");
            Assert.Contains("Text \"1倍速\"", game.Show());
            Assert.Equal(1f, UnityEngine.Time.timeScale);
            game.Run("click TimeScaleBtn");

            // The ad button inside the battle panel starts triple speed.
            game.Run("click UIBattleFuncPanel(Clone)/AdWatchBtn");
            Thread.Sleep(1100); // the game checks triple speed once a real second
            game.Run("frames 70");
            var screen = game.Show();
            Assert.Contains("Text \"3倍速\"", screen);
            // The countdown must read 4 minutes and 50 to 59 seconds. The ad offer text must be
            // gone, and ad key 12 must count one watch.
            Assert.Matches("TripleCountDownLabel \"三倍速倒计时:04:5\\d\"", screen);
            Assert.DoesNotContain("观看广告开启三倍速", screen);
            Assert.Equal(3f, UnityEngine.Time.timeScale);
            Assert.Equal(1, (int)game.ReadSave()["AdV_WATCH_SAVE_DATA"]["Dic"]["12"]);
        }

        [Fact]
        public void TripleSpeedEndsWhenItsTimeIsUp()
        {
            // Triple speed is saved as ending 4 seconds from now under timestamp key 10. The first
            // session's save must already hold TIMESTAMP_SAVE_DATA.Dic for the indexer chain to
            // reach it.
            var end = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 4;
            var game = StartOn(save =>
            {
                AddTower(save, 7);
                save["TIMESTAMP_SAVE_DATA"]["Dic"]["10"] = end.ToString();
            });
            // With triple speed running, the speed click still shows 3, and the countdown shows 1
            // to 4 seconds.
            game.Run("click StartButton", "click StartBtn", "click TimeScaleBtn");
            var screen = game.Show();
            Assert.Contains("Text \"3倍速\"", screen);
            Assert.Matches("TripleCountDownLabel \"三倍速倒计时:00:0[1-4]\"", screen);

            // Real time: the game checks triple speed once a second.
            Thread.Sleep(TimeSpan.FromSeconds(Math.Max(0, end + 1.2 - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0)));
            // Before this line the test sleeps until 1.2 s past the end; with 3.5 s left it sleeps
            // 4.7 s, and Math.Max holds the sleep at zero once the end has passed. The 70 frames
            // then let the once-a-second check run.
            game.Run("frames 70");
            screen = game.Show();
            // The speed falls back to 2, the speed set before, with the countdown label empty and
            // the ad offer back.
            Assert.Contains("Text \"2倍速\"", screen);
            Assert.Contains("TripleCountDownLabel\n", screen);
            Assert.Contains("观看广告开启三倍速", screen);
            Assert.Equal(2f, UnityEngine.Time.timeScale);
        }

        // Double the reward by ad (J12).
        [Fact]
        public void TheAdDoublesTheRewardsButTheExpAndCountsDown()
        {
            var game = StartOn(save => AddTower(save, 7));
            game.Run("click StartButton", "click StartBtn");
            // After the win and 40 more frames, the result shows 3 of 3 doubling ads left.
            RunUntil(game, "战斗胜利", 3000);
            game.Run("frames 40");
            var screen = game.Show();
            Assert.Contains("AdvCountLabel \"3/3\"", screen);
            // Adds up every CountLabel that follows a Coin NameLabel. The lazy (?s) match pairs
            // each Coin with its nearest count, so labels 30 and 12 give 42.
            var coinsShown = Regex.Matches(screen, "(?s)NameLabel \"Coin\".*?CountLabel \"(\\d+)\"")
                .Sum(m => int.Parse(m.Groups[1].Value));
            var before = game.ReadSave();

            // The doubling ad closes the result and pays the shown coins a second time. Item 1002
            // does not change, and ad key 11 counts one watch.
            game.Run("click AdvRewardBtn", "frames 30");
            Assert.DoesNotContain("UIBattleResultView", game.Show());
            var after = game.ReadSave();
            Assert.Equal(ItemCount(before, 1000) + coinsShown, ItemCount(after, 1000));
            Assert.Equal(ItemCount(before, 1002), ItemCount(after, 1002));
            Assert.Equal(1, (int)after["AdV_WATCH_SAVE_DATA"]["Dic"]["11"]);
        }

        // Sweep a three-star stage (J13).
        [Fact]
        public void AThreeStarStageIsSweptForEnergyAndAStageWithoutThreeStarsHasNoSweep()
        {
            var game = StartOn(save =>
            {
                // Stage 1 is at state 3 and stage 2 at state 4, both with rewards claimed. The
                // choice opens on Lair, which has a sweep; Meadow, at state 3, shows none.
                SetStages(save, (1, 3, 1, 1, 0), (2, 4, 1, 1, 1));
                save["PLAYER_SAVE_DATA"] = new JsonObject { ["Level"] = 2, ["Exp"] = 35 };
            });
            var screen = game.Show();
            Assert.Contains("StageLabel \"Lair\"", screen);
            Assert.Contains("SweepButton [button]", screen);

            // Sweeping takes 5 energy (30 to 25) and shows the reward view at once, listing
            // Blueprint and a count of 60. The save shows coins 200 to 260, item 1006 from 3 to 4
            // and exp 35 to 45.
            game.Run("click SweepButton", "frames 40");
            screen = game.Show();
            Assert.Contains("text \"25/30\"", screen);
            Assert.Contains("UICommonRewardView(Clone)", screen);
            Assert.Contains("NameLabel \"Blueprint\"", screen);
            Assert.Contains("CountLabel \"60\"", screen);
            var save = game.ReadSave();
            Assert.Equal(260, ItemCount(save, 1000));
            Assert.Equal(4, ItemCount(save, 1006));
            Assert.Equal(45, (int)save["PLAYER_SAVE_DATA"]["Exp"]);

            game.Run("click CloseBtn", "click LeftButton", "frames 10");
            screen = game.Show();
            Assert.Contains("StageLabel \"Meadow\"", screen);
            Assert.DoesNotContain("SweepButton", screen);
        }

        // Player level-up (J28): exp past the threshold, the level's rewards and tower unlocks.
        [Fact]
        public void ExpPastTheThresholdRaisesTheLevelWithItsRewardsAndUnlocks()
        {
            var game = StartOn(save =>
            {
                // Exp 75 at level 2: one sweep's 10 exp makes 85, which reaches level 3 and keeps
                // the total at 85 rather than resetting it.
                SetStages(save, (1, 4, 2, 2, 2), (2, 4, 2, 2, 2));
                save["PLAYER_SAVE_DATA"] = new JsonObject { ["Level"] = 2, ["Exp"] = 75 };
            });
            Assert.Contains("LevelLabel \"2\"", game.Show());

            // Closing the sweep result lets the unlock and level-up notices play, and they are
            // collected over eight half seconds.
            game.Run("click SweepButton", "click CloseBtn");
            var shows = CollectShows(game, 8);
            Assert.Contains("Label \"解锁防御塔<color=#00B416>Frost</color>\"", shows);
            Assert.Contains("Label \"解锁防御塔<color=#00B416>Storm</color>\"", shows);
            Assert.Contains("Label \"玩家等级提升至3级\"", shows);
            Assert.Contains("LevelLabel \"3\"", game.Show());
            var save = game.ReadSave();
            Assert.Equal(3, (int)save["PLAYER_SAVE_DATA"]["Level"]);
            Assert.Equal(85, (int)save["PLAYER_SAVE_DATA"]["Exp"]);
            // Coins: 200 at the start, 60 from the sweep and 100 from the new level's reward.
            Assert.Equal(200 + 60 + 100, ItemCount(save, 1000));
        }

        /// <summary>Starts a game, edits its save, and starts again on it.</summary>
        private static GameSession StartOn(Action<JsonObject> edit)
        {
            var first = new GameSession();
            var save = first.ReadSave();
            // The item list is replaced before the edit runs, so an edit's SetItem finds these
            // ids; for example, 1003 starts at 30 here.
            save["ITEM_SAVE_DATA"] = new JsonArray(
                Item(1003, 30), Item(1000, 200), Item(1001, 100), Item(1006, 3), Item(1004, 1), Item(1005, 1));
            edit(save);
            first.WriteSave(save);
            // The second session loads the written save from the first session's folder.
            return new GameSession(first.SaveDir);
        }

        private static JsonObject Item(int id, int count) => new JsonObject { ["Id"] = id, ["Count"] = count };

        private static void SetItem(JsonObject save, int id, int count)
        {
            // Single throws when the id is absent or listed twice, so only an id already in the
            // save can be set.
            save["ITEM_SAVE_DATA"].AsArray().Single(i => (int)i["Id"] == id)["Count"] = count;
        }

        private static int ItemCount(JsonObject save, int id)
        {
            var item = save["ITEM_SAVE_DATA"].AsArray().FirstOrDefault(i => (int)i["Id"] == id);
            // An absent id counts as 0 rather than failing.
            return item == null ? 0 : (int)item["Count"];
        }

        /// <summary>A type 1 tower on the plot (the rest empty).</summary>
        private static void AddTower(JsonObject save, int plot)
        {
            // Replaces all 28 plots, giving the chosen one state 2 and the rest 0, and replaces
            // the tower list with one tower on that plot.
            var plots = new JsonArray();
            for (var i = 1; i <= 28; i++)
            {
                plots.Add(new JsonObject { ["Index"] = i, ["State"] = i == plot ? 2 : 0 });
            }
            save["PLOT_SAVE_DATA"] = plots;
            save["TOWER_SAVE_DATA"] = new JsonArray(new JsonObject
            {
                ["Guid"] = "tower-" + plot, ["Type"] = 1, ["Level"] = 1, ["PlotId"] = plot
            });
        }

        private static void SetStages(JsonObject save, params (int stage, int state, int r1, int r2, int r3)[] stages)
        {
            // Replaces the whole stage list. Each tuple gives StageIndex, State and the three
            // reward states.
            save["STAGE_SAVE_DATA"] = new JsonArray(stages.Select(s => (JsonNode)new JsonObject
            {
                ["StageIndex"] = s.stage, ["State"] = s.state,
                ["RewardState1"] = s.r1, ["RewardState2"] = s.r2, ["RewardState3"] = s.r3
            }).ToArray());
        }

        /// <summary>
        /// Reads the reward labels in screen order, so the array's order is the order of the
        /// rewards.
        /// </summary>
        private static string[] RewardStates(string screen) =>
            Regex.Matches(screen, "Text \"(未完成|可领取|已领取)\"").Select(m => m.Groups[1].Value).ToArray();

        /// <summary>Runs frames until the screen shows the text; returns every screen seen.</summary>
        private static string RunUntil(GameSession game, string text, int maxFrames)
        {
            var shows = new StringBuilder();
            // Steps 30 frames at a time until the text shows. A limit of 3000 gives at most 100
            // steps; 4000 gives 134, because the last step starts at 3990.
            for (var frames = 0; frames < maxFrames; frames += 30)
            {
                game.Run("frames 30");
                var screen = game.Show();
                shows.Append(screen);
                if (screen.Contains(text))
                {
                    return shows.ToString();
                }
            }
            // On a miss, the final screen goes into the failure message.
            throw new Xunit.Sdk.XunitException($"\"{text}\" not shown within {maxFrames} frames:\n{game.Show()}");
        }

        /// <summary>Notices come one each half second: the screens of that many half seconds.</summary>
        private static string CollectShows(GameSession game, int count)
        {
            var shows = new StringBuilder();
            for (var i = 0; i < count; i++)
            {
                game.Run("frames 30");
                shows.Append(game.Show());
            }
            return shows.ToString();
        }
    }
}
