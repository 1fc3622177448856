/*
 * Drives a GameSession with scripted commands ("click", "frames", "show") and checks both the text
 * dump that "show" returns and the save JSON read back afterwards. The tests cover diamond hunts,
 * the daily hunt limit, the pity draw, activating collectibles, upgrading bonds, achievements and
 * the monster gallery. StartOn and the battle test begin from an edited save, which a second
 * session then loads. Each save check comes after a "frames 30" step.
 */
using System;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    public class TreasureCollectionTests
    {
        // The hunt's dots animate for 1.5 s before the draw.
        private const string HuntSettle = "frames 100";

        /// <summary>A game restarted on a save that the given edit changed.</summary>
        private static GameSession StartOn(Action<JsonObject> edit)
        {
            // This session exists only to produce a save directory and a save to edit.
            var first = new GameSession();
            var save = first.ReadSave();
            edit(save);
            first.WriteSave(save);
            // The new session loads the edited save from the same directory, so the edit is in
            // place from its first frame.
            return new GameSession(first.SaveDir);
        }

        /// <summary>
        /// Builds the TREASURE_SAVE_DATA object, keyed by collectible or bond id as strings. As the
        /// activation test shows, tapping an owned collectible moves its id from TreasureCountDic
        /// into TreasureCollectionDic.
        /// </summary>
        private static JsonObject Treasure(JsonObject counts, JsonObject active, JsonObject bonds)
        {
            return new JsonObject
            {
                ["TreasureCountDic"] = counts,
                ["TreasureCollectionDic"] = active,
                ["TreasureBondDic"] = bonds,
            };
        }

        [Fact]
        public void HuntingOncePaysTheDiamondsShowsTheRewardAndCountsTheHunt()
        {
            var game = new GameSession();
            // The window opens showing five hunts left and a balance of 100 against a cost of 10.
            var opened = game.Run("click TreasureBtn", "show");
            Assert.Contains("DesLabel \"今日钻石探索次数\"", opened);
            Assert.Contains("Countlabel \"5\"", opened);
            Assert.Contains("Text \"<color=#35FF00>100/10</color>\"", opened);

            // A single hunt takes 100 - 10 = 90 diamonds and leaves 5 - 1 = 4 hunts.
            var screen = game.Run("click HuntBtn1", HuntSettle, "show");
            Assert.Contains("Countlabel \"4\"", screen);
            Assert.Contains("Text \"超能探索 x4\"", screen);
            Assert.Contains("text \"90\"", screen);
            Assert.Contains("TitleLabel \"恭喜获得\"", screen);

            game.Run("frames 30");
            var save = game.ReadSave();
            // Key "3" of the common values holds the number of hunts made.
            Assert.Equal(1, (int)save["COMMON_VALUE_SAVE_DATA"]["Dic"]["3"]);
        }

        [Fact]
        public void TheDailyLimitHoldsUntilTheNextDayAndTooFewDiamondsStopTheHunt()
        {
            // Five hunts today: the count written by the hunt is the one the window reads.
            var game = new GameSession();
            // HuntBtn2 spends all five of today's hunts in one click: the count falls to 0 and the
            // balance to 100 - 50 = 50.
            game.Run("click TreasureBtn", "click HuntBtn2", HuntSettle);
            // Closes the reward window, then tries one more hunt, which the spent daily count
            // refuses.
            var screen = game.Run("click UICommonRewardView(Clone)/CloseBtn", "click HuntBtn1", "show");
            Assert.Contains("Countlabel \"0\"", screen);
            Assert.Contains("Label \"今日寻宝次数不足\"", screen);
            Assert.Contains("text \"50\"", screen);

            // The last hunt was yesterday: five again, but 5 diamonds pay for none.
            game.Run("frames 30");
            var save = game.ReadSave();
            // Timestamp "6" is moved two days back so that the last hunt counts as a past day and
            // the daily count resets to five.
            save["TIMESTAMP_SAVE_DATA"]["Dic"]["6"] = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 2 * 86400).ToString();
            // Item 1001 is given a count of 5, below the cost of 10, so the balance alone now
            // blocks the hunt.
            save["ITEM_SAVE_DATA"] = new JsonArray(new JsonObject { ["Id"] = 1001, ["Count"] = 5 });
            game.WriteSave(save);
            var next = new GameSession(game.SaveDir);
            screen = next.Run("click TreasureBtn", "click HuntBtn1", "show");
            Assert.Contains("Countlabel \"5\"", screen);
            Assert.Contains("Label \"道具不足!\"", screen);
            // After the settle time no reward window appears and the balance is still 5, so the
            // refused hunt took nothing.
            screen = next.Run(HuntSettle, "show");
            Assert.DoesNotContain("恭喜获得", screen);
            Assert.Contains("text \"5\"", screen);
        }

        [Fact]
        public void TheHuntAfterThePityCountDrawsFromThePityLibrary()
        {
            // Two hunts without a pity reward: the third draws from library 2 (the Crown) and starts the count again.
            var game = StartOn(save => save["COMMON_VALUE_SAVE_DATA"] = new JsonObject { ["Dic"] = new JsonObject { ["1"] = 2 } });
            var screen = game.Run("click TreasureBtn", "click HuntBtn1", HuntSettle, "show");
            Assert.Contains("NameLabel \"Crown\"", screen);

            game.Run("frames 30");
            var save = game.ReadSave();
            // The pity counter goes back to 0, and the drawn Crown is added to the owned counts as
            // id "3".
            Assert.Equal(0, (int)save["COMMON_VALUE_SAVE_DATA"]["Dic"]["1"]);
            Assert.Equal(1, (int)save["TREASURE_SAVE_DATA"]["TreasureCountDic"]["3"]);
        }

        [Fact]
        public void TappingOwnedCollectiblesActivatesThemAndTheirBond()
        {
            var game = StartOn(save => save["TREASURE_SAVE_DATA"] = Treasure(
                new JsonObject { ["1"] = 1, ["2"] = 1, ["3"] = 1 }, new JsonObject(), new JsonObject()));
            var screen = game.Run("click CollectionBtn", "show");
            Assert.Contains("DesLabel \"<color=#11FF00>点击激活</color>\"", screen);
            Assert.Contains("LevelLabel \"lv.0\"", screen);

            // With only two of the three active, the bond stays locked and shows no upgrade
            // button.
            screen = game.Run("click Cell1/Btn#1", "click Cell2/Btn#1", "show");
            Assert.Contains("NameLabel \"Ruby\"", screen);
            Assert.Contains("NameLabel \"Pearl\"", screen);
            Assert.DoesNotContain("UpgradeBtn", screen);

            // The third activation completes the set, raising bond 1 to lv.1 and showing the
            // upgrade button.
            screen = game.Run("click Cell3/Btn#1", "show");
            Assert.Contains("NameLabel \"Crown\"", screen);
            Assert.Contains("LevelLabel \"lv.1\"", screen);
            Assert.Contains("UpgradeBtn [button]", screen);

            game.Run("frames 30");
            var treasure = game.ReadSave()["TREASURE_SAVE_DATA"];
            // Every owned copy was used up by activation, so the owned counts end empty.
            Assert.Empty(treasure["TreasureCountDic"].AsObject());
            Assert.Equal(3, treasure["TreasureCollectionDic"].AsObject().Count);
            Assert.Equal(1, (int)treasure["TreasureBondDic"]["1"]["Level"]);
        }

        [Fact]
        public void DuplicatesFillTheBondExpAndTheCoreTheyNeedUpgradesIt()
        {
            var game = StartOn(save => save["TREASURE_SAVE_DATA"] = Treasure(
                new JsonObject { ["1"] = 2, ["3"] = 1 },
                new JsonObject { ["1"] = 1, ["2"] = 1, ["3"] = 1 },
                new JsonObject { ["1"] = new JsonObject { ["BondId"] = 1, ["Exp"] = 0, ["Level"] = 1 } }));

            // Ruby (10) and Crown (20) fill the 20 exp; a third pick is refused.
            var screen = game.Run("click CollectionBtn", "click UpgradeBtn", "click ItemBtn#1", "show");
            // One Ruby adds 10 exp: 0 + 10 = 10 of the 20 needed.
            Assert.Contains("ExpLabel \"10/20\"", screen);
            // The Crown adds 20 more, giving 30/20. Once the exp is full, the next pick is
            // refused.
            screen = game.Run("click ItemBtn#3", "click ItemBtn#2", "show");
            Assert.Contains("ExpLabel \"30/20\"", screen);
            Assert.Contains("Label \"经验已满\"", screen);

            // Full exp: the window asks for one quality-1 collectible; none picked is too few.
            screen = game.Run("click ConfirmBtn", "click ConfirmBtn", "frames 30", "show");
            Assert.Contains("DesLabel \"请使用对应品质的收藏品来升级羁绊\"", screen);
            Assert.Contains("Label \"道具数量不足\"", screen);

            screen = game.Run("click ItemBtn#1", "click ConfirmBtn", "frames 30", "show");
            // Picking the collectible and confirming raises the bond to lv.2 and closes the
            // upgrade window.
            Assert.Contains("LevelLabel \"lv.2\"", screen);
            Assert.Contains("AttributeLabel \"攻击+4\"", screen);
            Assert.DoesNotContain("UITreasureBondUpgradeView", screen);

            var bond = game.ReadSave()["TREASURE_SAVE_DATA"]["TreasureBondDic"]["1"];
            Assert.Equal(2, (int)bond["Level"]);
            // The surplus exp is carried into the new level: 30 - 20 = 10.
            Assert.Equal(10, (int)bond["Exp"]);
        }

        [Fact]
        public void AchievementsAndTheGalleryShowWhatThePlayerDid()
        {
            var game = new GameSession();
            var screen = game.Run("click CollectionBtn", "click AchievementBtn", "show");
            // The Spender target is 20 diamonds spent, and a fresh game has not unlocked it.
            Assert.Contains("DesText \"累计消耗钻石 20 个\"", screen);
            Assert.DoesNotContain("已解锁", screen);

            // Two hunts spend 20 diamonds.
            screen = game.Run("click CloseBtn", "click TreasureBtn", "click HuntBtn1", HuntSettle,
                "click UICommonRewardView(Clone)/CloseBtn", "click HuntBtn1", HuntSettle, "show");
            Assert.Contains("解锁成就<color=#00B416>Spender</color>", screen);
            screen = game.Run("click UICommonRewardView(Clone)/CloseBtn", "click CloseBtn",
                "click CollectionBtn", "click AchievementBtn", "show");
            Assert.Contains("ActiveText \"已解锁\"", screen);
            Assert.Contains("AchievementNameText \"Spender\"", screen);
        }

        [Fact]
        public void KillsInABattleOpenTheMonstersGalleryCellAndTheKillAchievement()
        {
            // Four Slimes killed before, a Gun on plot 7: a kill in this battle reaches both targets of five.
            var game = StartOn(save =>
            {
                // The gallery and the kill achievement both start at 4 kills of monster "1", the
                // Slime.
                save["GALLERY_SAVE_DATA"] = new JsonObject { ["Dic"] = new JsonObject { ["1"] = 4 }, ["StateDic"] = new JsonObject() };
                save["ACHIEVEMENT_SAVE_DATA"]["Dic"]["1"] = 4;
                var plots = new JsonArray();
                // All 28 plots are written, and only plot 7 gets state 2 so that it can hold the
                // tower.
                for (var i = 1; i <= 28; i++)
                {
                    plots.Add(new JsonObject { ["Index"] = i, ["State"] = i == 7 ? 2 : 0 });
                }
                save["PLOT_SAVE_DATA"] = plots;
                save["TOWER_SAVE_DATA"] = new JsonArray(new JsonObject { ["Guid"] = "t7", ["Type"] = 1, ["Level"] = 1, ["PlotId"] = 7 });
            });
            var screen = game.Run("click CollectionBtn", "click GalleryBtn", "show");
            // At 4 kills the Slime's gallery cell is still locked, so its name is not shown.
            Assert.DoesNotContain("Slime", screen);
            Assert.Matches("ActiveText \" \"\\s+AchievementNameText \"Slayer\"", game.Run("click AchievementBtn", "show"));

            var shows = "";
            game.Run("click CloseBtn", "click StartButton", "click StartBtn");
            // Polls in 30-frame steps for up to 3000 frames (100 steps) until the victory text
            // appears. The dumps are appended to one string, so a notice seen in any step counts.
            for (var frames = 0; frames < 3000 && !shows.Contains("战斗胜利"); frames += 30)
            {
                shows += game.Run("frames 30", "show");
            }
            // The notices come one each half second.
            for (var i = 0; i < 10; i++)
            {
                shows += game.Run("frames 30", "show");
            }
            Assert.Contains("Label \"解锁成就<color=#00B416>Slime</color>\"", shows);
            Assert.Contains("Label \"解锁成就<color=#00B416>Slayer</color>\"", shows);

            screen = game.Run("click ConfirmBtn", "frames 40", "click CollectionBtn", "click GalleryBtn", "show");
            Assert.Contains("DesText \"累计击杀 5 只 Slime\"", screen);
            // The other gallery cells stay locked and still show "???".
            Assert.Contains("NameText \"???\"", screen);
            screen = game.Run("click AchievementBtn", "show");
            Assert.Matches("ActiveText \"已解锁\"\\s+AchievementNameText \"Slayer\"", screen);
        }
    }
}
