/*
 * Tests daily tasks, sign-in and per-day counters through a GameSession, mostly seeded by
 * GameSession.OnSave with JSON fragments. TIMESTAMP_SAVE_DATA entries hold Unix timestamps from
 * Today() or Yesterday(), which decide whether a saved counter still belongs to the current day.
 * Each test reads screen text after "frames 30" so notices have time to appear, and some also
 * check the saved JSON.
 */
using GameScripts;
using Xunit;

namespace Game.Tests
{
    public class DailyTests
    {
        // A game started on a save that holds only the given JSON (the rest is a fresh game).
        private static string Today() => GameUtils.GetUnixTimestamp().ToString();

        /// <summary>
        /// 86400 seconds, so one day before now.
        /// </summary>
        private static string Yesterday() => (GameUtils.GetUnixTimestamp() - 86400).ToString();

        [Fact]
        public void ADailyTaskDoneTodayPaysItsRewardOnce()
        {
            // A fresh game with 200 coins.
            var game = new GameSession();
            // Buys stamina once, which finishes the purchase task, then opens the task list.
            game.Run("click btn#1", "click PurchaseBtn", "click CloseButton", "frames 30", "click TaskBtn");
            var screen = game.Show();
            Assert.Contains("InfoText \"购买体力 <color=#ede96b>1/1</color> 次\"", screen);
            Assert.Contains("text \"200\"", screen);

            // Finished and not taken come first: the login task, then the purchase.
            game.Run("click OperationBtn#2", "frames 30");
            screen = game.Show();
            Assert.Contains("text \"220\"", screen);
            Assert.Contains("Label \"获得物品Coinx20\"", screen);
            // Key 4 in StateDic is set to 1 once the reward is taken.
            Assert.Equal(1, (int)game.ReadSave()["DAILY_TASK_SAVE_DATA"]["StateDic"]["4"]);

            // Taken tasks go last and read "已领取"; a click on it, or on an unfinished one, pays nothing.
            Assert.EndsWith("Text \"已领取\"", screen.Substring(0, screen.IndexOf("InfoText \"购买体力")).TrimEnd());
            // After the reorder, #8 is the taken task and #2 an unfinished one. Neither click
            // pays, so the coins stay at 220.
            game.Run("click OperationBtn#8", "click OperationBtn#2", "frames 30");
            screen = game.Show();
            Assert.Contains("text \"220\"", screen);
            Assert.Contains("text \"80\"", screen);
        }

        [Fact]
        public void TaskProgressShowsTodaysCountsOfEachKind()
        {
            // The timestamp for key 2 is today, so the saved counts 2, 5 and 1 are shown as
            // today's progress.
            var game = GameSession.OnSave("{\"TIMESTAMP_SAVE_DATA\":{\"Dic\":{\"2\":\"" + Today() + "\"}}," +
                               "\"DAILY_TASK_SAVE_DATA\":{\"Dic\":{\"4\":2,\"8\":5,\"12\":1},\"StateDic\":{}}}");
            game.Run("click TaskBtn");
            var screen = game.Show();

            Assert.Contains("InfoText \"击杀怪物 <color=#ede96b>2/3</color> 个\"", screen);
            Assert.Contains("InfoText \"体力消耗 <color=#ede96b>5/5</color> 点\"", screen);
            Assert.Contains("InfoText \"进行 <color=#ede96b>1/1</color> 次无尽模式\"", screen);
            Assert.Contains("InfoText \"购买体力 <color=#ede96b>0/1</color> 次\"", screen);
        }

        [Fact]
        public void EquipLevelUpsMergesAndRefinesCountInTheDailyTasks()
        {
            // The prefix of an equipment JSON object. Appending "1\"}" and so on closes it as g1
            // to g4, giving four level 1 items of Id 101.
            const string scope = "{\"Id\":101,\"Level\":1,\"DicEquipEntry\":{\"1\":{\"EntryId\":1,\"UsedParams\":[600]},\"2\":{\"EntryId\":2,\"UsedParams\":[1000]}},\"Guid\":\"g";
            var game = GameSession.OnSave("{\"ITEM_SAVE_DATA\":[{\"Id\":1000,\"Count\":200},{\"Id\":1001,\"Count\":100}]," +
                               "\"EQUIP_SAVA_DATA\":[" + scope + "1\"}," + scope + "2\"}," + scope + "3\"}," + scope + "4\"}]}");
            // Upgrades one item, refines twice, then auto-fills and merges on the third tab before
            // opening the tasks.
            game.Run("click BagBtn", "click UIBagToggle(Clone)#2", "click ItemBtn#1", "click UpgradeBtn", "click RefineBtn", "click RefineBtn",
                "click UIBagToggle(Clone)#3", "click AutoBtn", "click CompositeBtn", "click MoreBtn#2", "click TaskBtn");
            var screen = game.Show();

            Assert.Contains("InfoText \"装备强化 <color=#ede96b>1/1</color> 次\"", screen);
            Assert.Contains("InfoText \"合成装备 <color=#ede96b>1/1</color> 次\"", screen);
            Assert.Contains("InfoText \"洗炼 <color=#ede96b>1/1</color> 次装备\"", screen);
        }

        [Fact]
        public void SigningInPaysTodaysRewardAndABoxPaysOnceItsDaysAreCounted()
        {
            // A fresh game, where signing in on day 1 pays 50 coins: 200 plus 50 gives 250.
            var game = new GameSession();
            game.Run("click DaySignBtn", "click Button#1", "frames 30");
            var screen = game.Show();
            Assert.Contains("text \"250\"", screen);
            Assert.Contains("Label \"获得物品Coinx50\"", screen);

            // Button#4 is the box of one counted day.
            game.Run("click Button#4", "frames 30");
            screen = game.Show();
            Assert.Contains("text \"270\"", screen);
            var login = game.ReadSave()["DAILY_LOGIN_SAVE_DATA"];
            Assert.Equal(1, (int)login["LastLoginDay"]);
            Assert.Equal(1, (int)login["CumulativeCount"]);
            Assert.True((bool)login["CumulativeBoxStateDic"]["1"]);
        }

        [Fact]
        public void SignInRefusesASecondSignInAndBoxesNotReachedOrTaken()
        {
            // The timestamp for key 3 is today and day 1 is recorded, so today's sign-in is
            // already done.
            var game = GameSession.OnSave("{\"TIMESTAMP_SAVE_DATA\":{\"Dic\":{\"3\":\"" + Today() + "\"}}," +
                               "\"DAILY_LOGIN_SAVE_DATA\":{\"LastLoginDay\":1,\"CumulativeCount\":1," +
                               "\"CumulativeBoxStateDic\":{\"1\":true}}}");
            game.Run("click DaySignBtn", "click Button#1", "frames 30");
            Assert.Contains("Label \"今日已签到\"", game.Show());
            // Button#5 is a box whose day count is not reached, and Button#4 is a box already
            // taken. The coin count stays at 200 and the 100 count stays unchanged.
            game.Run("click Button#5", "frames 30");
            Assert.Contains("Label \"累计签到未达成\"", game.Show());
            game.Run("click Button#4", "frames 30");
            var screen = game.Show();
            Assert.Contains("Label \"累计奖励已经领取\"", screen);
            Assert.Contains("text \"200\"", screen);
            Assert.Contains("text \"100\"", screen);
        }

        [Fact]
        public void AfterTheLastDaySignInStartsTheRoundAgainAndTheLastBoxClearsTheCount()
        {
            // Yesterday was day 3 with 2 counted days, so today's sign-in starts the round again
            // at day 1.
            var game = GameSession.OnSave("{\"TIMESTAMP_SAVE_DATA\":{\"Dic\":{\"3\":\"" + Yesterday() + "\"}}," +
                               "\"DAILY_LOGIN_SAVE_DATA\":{\"LastLoginDay\":3,\"CumulativeCount\":2," +
                               "\"CumulativeBoxStateDic\":{\"1\":true}}}");
            game.Run("click DaySignBtn", "click Button#1", "click Button#5", "frames 30");

            var screen = game.Show();
            // 200 plus the 50 coins of day 1 gives 250. Taking the last box clears the count and
            // the box states.
            Assert.Contains("text \"250\"", screen);
            Assert.Contains("text \"110\"", screen);
            var login = game.ReadSave()["DAILY_LOGIN_SAVE_DATA"];
            Assert.Equal(1, (int)login["LastLoginDay"]);
            Assert.Equal(0, (int)login["CumulativeCount"]);
            Assert.Empty(login["CumulativeBoxStateDic"].AsObject());
        }

        [Fact]
        public void ANewDayStartsTheDaysCountsAgain()
        {
            var y = Yesterday();
            // Every timestamp key is set to yesterday, so each daily counter in the save is from
            // an old day.
            var game = GameSession.OnSave("{\"TIMESTAMP_SAVE_DATA\":{\"Dic\":{\"1\":\"" + y + "\",\"2\":\"" + y + "\",\"3\":\"" + y +
                               "\",\"4\":\"" + y + "\",\"7\":\"" + y + "\",\"8\":\"" + y + "\",\"9\":\"" + y + "\"}}," +
                               "\"SHOP_SAVE_DATA\":[{\"Id\":1,\"Discount\":10000,\"Price\":10,\"State\":1}]," +
                               "\"COMMON_VALUE_SAVE_DATA\":{\"Dic\":{\"0\":3,\"4\":2}}," +
                               "\"DAILY_TASK_SAVE_DATA\":{\"Dic\":{\"2\":3,\"12\":1},\"StateDic\":{\"1\":1,\"4\":1}}," +
                               "\"DAILY_LOGIN_SAVE_DATA\":{\"LastLoginDay\":1,\"CumulativeCount\":1," +
                               "\"CumulativeBoxStateDic\":{\"1\":true}}," +
                               "\"AdV_WATCH_SAVE_DATA\":{\"Dic\":{\"1\":3,\"2\":2}}}");

            // The stamina purchase window starts over at 0/3.
            game.Run("click btn#1");
            Assert.Contains("CountLabel \"0/3\"", game.Show());
            game.Run("click CloseButton", "click TaskBtn");
            var screen = game.Show();
            Assert.Contains("InfoText \"购买体力 <color=#ede96b>0/1</color> 次\"", screen);
            // No task reads as taken, so StateDic was cleared as well.
            Assert.DoesNotContain("已领取", screen);
            game.Run("click CloseBtn", "click AdWatchBtn");
            screen = game.Show();
            // The ad counts read 3/3 and 2/2 after the reset, though the save held 3 and 2 watches
            // from yesterday.
            Assert.Contains("CountLabel \"3/3\"", screen);
            Assert.Contains("CountLabel \"2/2\"", screen);

            // The sign-in moves to day 2 (a choice box).
            game.Run("click CloseBtn", "click DaySignBtn", "click Button#1", "frames 30");
            Assert.Contains("Label \"获得物品Choice Boxx1\"", game.Show());
            Assert.Equal(2, (int)game.ReadSave()["DAILY_LOGIN_SAVE_DATA"]["CumulativeCount"]);

            // Opening the shop on a new day replaces the one saved item with 6 items, each in
            // state 0.
            game.Run("click CloseBtn", "click ShopBtn", "frames 30");
            var shop = game.ReadSave()["SHOP_SAVE_DATA"].AsArray();
            Assert.Equal(6, shop.Count);
            Assert.All(shop, item => Assert.Equal(0, (int)item["State"]));

            game.Run("click MaskBtn", "click EndlessBtn");
            Assert.Contains("GameCountLabel \"今日剩余次数：2\"", game.Show());
        }
    }
}
