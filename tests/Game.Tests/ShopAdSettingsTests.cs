/*
 * Drives whole game sessions through the shop, the ad reward window, the volume bar and gift
 * codes. It asserts on the text that Show returns and, for volume, on the AudioSource itself. Most
 * tests start from a save built by joining the Shop, Stamps and item pieces into one JSON object.
 * That lets each test set what was drawn, what was bought, which day the stamps fall on and how
 * many ads were watched. Run takes its command strings in order. Node cuts one shown object's
 * block out of the screen text, so an assertion cannot match a label that belongs to another
 * panel.
 */
using System;
using GameScripts;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopAdSettingsTests
    {
        /// <summary>
        /// Read once when the class loads. Yesterday is 86400 seconds (24 × 60 × 60) earlier, so a
        /// stamp set to it falls on the day before.
        /// </summary>
        private static readonly long Today = GameUtils.GetUnixTimestamp();
        private static readonly long Yesterday = Today - 24 * 60 * 60;

        // The day's draw, in id order: Blueprint 40 coins (-20%), Energy 10 diamonds, Coin 4 diamonds (-20%),
        // Scope 100 coins, Tower Chip 30 coins, Core Chip 24 coins (-20%).
        private static string Shop(int firstState) =>
            "\"SHOP_SAVE_DATA\":[{\"Id\":1,\"Discount\":8000,\"Price\":40,\"State\":" + firstState + "}," +
            "{\"Id\":2,\"Discount\":10000,\"Price\":10,\"State\":0},{\"Id\":3,\"Discount\":8000,\"Price\":4,\"State\":0}," +
            "{\"Id\":4,\"Discount\":10000,\"Price\":100,\"State\":0},{\"Id\":5,\"Discount\":10000,\"Price\":30,\"State\":0}," +
            "{\"Id\":6,\"Discount\":8000,\"Price\":24,\"State\":0}]";

        /// <summary>
        /// The first value goes under key 4 and the second under key 9 of the timestamp table. In
        /// AdsStopAtTheDayLimitAndCountAgainOnANewDay only the second one is a day old, and the ad
        /// counts still start over.
        /// </summary>
        private static string Stamps(long shop, long ads) =>
            "\"TIMESTAMP_SAVE_DATA\":{\"Dic\":{\"4\":\"" + shop + "\",\"9\":\"" + ads + "\"}}";

        /// <summary>
        /// Item 1000 is the count the resource bar shows when the first test pays 40 (200 to 160).
        /// Item 1001 is the count that stays at 3 when a 10-diamond buy is refused.
        /// </summary>
        private const string Coins200Diamonds3 = "\"ITEM_SAVE_DATA\":[{\"Id\":1000,\"Count\":200},{\"Id\":1001,\"Count\":3}]";

        [Fact]
        public void BuyingAShopItemPaysItsPriceGivesTheItemAndShowsItSold()
        {
            // With both stamps set to today the saved draw is kept, so the cells show exactly the
            // six items that Shop builds.
            var game = GameSession.OnSave("{" + Shop(0) + "," + Stamps(Today, Today) + "," + Coins200Diamonds3 + "}");

            game.Run("click ShopBtn");
            // Node returns the first shop cell, which is the Blueprint because the draw is listed
            // in id order.
            var first = Node(game.Show(), "UIShopCell(Clone)");
            // Discount 8000 shows as -20%, yet the button shows the stored Price of 40, and that
            // is what the buy charges. The embedded newline and indent tie the price text to the
            // button line above it.
            Assert.Contains("DiscountLabel \"-20%\"", first);
            Assert.Contains("BuyBtn [button]\n            Text \"40\"", first);

            // BuyBtn#1 is the first cell's buy button: 200 coins minus the price of 40 leaves 160
            // in the resource bar.
            game.Run("click BuyBtn#1");
            var screen = game.Show();
            Assert.Contains("text \"160\"", Node(screen, "UIResourceBar(Clone)"));
            var sold = Node(screen, "UIShopCell(Clone)");
            // A bought cell keeps its button, but grays it and swaps the price for the sold label.
            Assert.Contains("BuyBtn [button, gray]\n            Text \"已售\"", sold);
            // Splitting the cell at each UIItem(Clone) and finding exactly one piece with a
            // NameLabel checks that the cell still shows a single item after the purchase.
            Assert.Single(sold.Split("UIItem(Clone)"), part => part.Contains("NameLabel"));
            Assert.Contains("获得物品Blueprintx1", screen);

            // A sold item stays sold: pressing it again pays nothing.
            game.Run("click BuyBtn#1");
            Assert.Contains("text \"160\"", Node(game.Show(), "UIResourceBar(Clone)"));
        }

        [Fact]
        public void TheShopWantsEnoughOfTheCostItemAndDrawsAgainOnANewDay()
        {
            var game = GameSession.OnSave("{" + Shop(0) + "," + Stamps(Today, Today) + "," + Coins200Diamonds3 + "}");
            // BuyBtn#2 is the Energy cell at 10 diamonds while the save holds only 3, so the buy
            // is refused with the shortage notice.
            game.Run("click ShopBtn", "click BuyBtn#2");
            var screen = game.Show();
            Assert.Contains("Diamond</color> 数量不足", screen);
            // The diamonds stay at 3 and no cell turns sold, so a refused buy changes nothing.
            Assert.Contains("text \"3\"", Node(screen, "UIResourceBar(Clone)"));
            Assert.DoesNotContain("已售", screen);

            // Shop(1) saves the first item as bought. With both stamps a day old the shop is drawn
            // again, so no sold label remains. The refresh count saved under key 10 as 3 shows as
            // 3/3 again rather than 0/3.
            var nextDay = GameSession.OnSave("{" + Shop(1) + "," + Stamps(Yesterday, Yesterday) + "," + Coins200Diamonds3 +
                ",\"AdV_WATCH_SAVE_DATA\":{\"Dic\":{\"10\":3}}}");
            nextDay.Run("click ShopBtn");
            screen = nextDay.Show();
            Assert.DoesNotContain("已售", screen);
            Assert.Contains("RefreshCountLabel \"3/3\"", screen);
        }

        [Fact]
        public void RefreshingTheShopByAdDrawsAgainUntilTheDayLimit()
        {
            // Two shop refreshes have already been watched today, so the label shows 3 - 2 = 1
            // left of 3.
            var game = GameSession.OnSave("{" + Shop(1) + "," + Stamps(Today, Today) + "," + Coins200Diamonds3 +
                ",\"AdV_WATCH_SAVE_DATA\":{\"Dic\":{\"10\":2}}}");
            game.Run("click ShopBtn");
            Assert.Contains("RefreshCountLabel \"1/3\"", game.Show());

            // One more ad refresh takes the count to 0/3 and redraws the shop, which clears the
            // bought first item.
            game.Run("click AdvRefreshBtn");
            var screen = game.Show();
            Assert.Contains("RefreshCountLabel \"0/3\"", screen);
            Assert.DoesNotContain("已售", screen);

            // After 30 frames, a refresh with none left gets the daily limit notice instead of a
            // new draw.
            game.Run("frames 30", "click AdvRefreshBtn");
            Assert.Contains("今日观看次数已达上限", game.Show());
        }

        [Fact]
        public void TheAdRewardWindowGivesTheRewardOfTheWatchedAd()
        {
            // A new session with no edited save. The window lists Coin at 3 of 3 watches and
            // Diamond at 2 of 2.
            var game = new GameSession();
            game.Run("click AdWatchBtn");
            var window = Node(game.Show(), "UIAdWatchRewardView(Clone)");
            Assert.Contains("NameLabel \"Coin\"", window);
            Assert.Contains("CountLabel \"3/3\"", window);
            Assert.Contains("NameLabel \"Diamond\"", window);
            Assert.Contains("CountLabel \"2/2\"", window);

            game.Run("click WatchBtn#1");
            var screen = game.Show();
            // Watching the coin ad once pays 100 coins, shown as 300, and takes its count to 2/3.
            Assert.Contains("text \"300\"", Node(screen, "UIResourceBar(Clone)"));
            Assert.Contains("CountLabel \"2/3\"", Node(screen, "UIAdWatchRewardView(Clone)"));
            Assert.Contains("获得物品Coinx100", screen);
        }

        [Fact]
        public void AdsStopAtTheDayLimitAndCountAgainOnANewDay()
        {
            // The diamond bar's button opens the ad window too.
            var game = GameSession.OnSave("{" + Stamps(Today, Today) + "," + Coins200Diamonds3 + ",\"AdV_WATCH_SAVE_DATA\":{\"Dic\":{\"2\":2}}}");
            // Ad key 2 already counts 2 watches, so the Diamond ad is grayed at 0/2, the press
            // brings the limit notice, and the diamonds stay at 3.
            game.Run("click btn#3", "click WatchBtn#2");
            var screen = game.Show();
            Assert.Contains("今日观看次数已达上限", screen);
            Assert.Contains("WatchBtn [button, gray]", screen);
            Assert.Contains("CountLabel \"0/2\"", screen);
            Assert.Contains("text \"3\"", Node(screen, "UIResourceBar(Clone)"));

            // Only the ad stamp is a day old, yet the count starts over: one watch leaves 1/2 and
            // adds 10 diamonds, 3 to 13.
            var nextDay = GameSession.OnSave("{" + Stamps(Today, Yesterday) + "," + Coins200Diamonds3 + ",\"AdV_WATCH_SAVE_DATA\":{\"Dic\":{\"2\":2}}}");
            nextDay.Run("click btn#3", "click WatchBtn#2");
            screen = nextDay.Show();
            Assert.Contains("CountLabel \"1/2\"", screen);
            Assert.Contains("text \"13\"", Node(screen, "UIResourceBar(Clone)"));
        }

        [Fact]
        public void TheVolumeBarSetsTheVolumeAndTheNextStartKeepsIt()
        {
            var game = new GameSession();
            // The bar is set to 0.3, and the AudioSource on GameManager must follow to three
            // decimal places.
            game.Run("click MoreBtn", "set AudioBar 0.3");
            Assert.Equal(0.3f, GameObject.Find("GameManager").GetComponent<AudioSource>().volume, 3);

            // A second session on the same save folder must come up at 0.3 before any click, and
            // the bar must show that value once the settings open.
            var next = new GameSession(game.SaveDir);
            Assert.Equal(0.3f, GameObject.Find("GameManager").GetComponent<AudioSource>().volume, 3);
            next.Run("click MoreBtn");
            Assert.Contains("AudioBar [bar 0.3]", next.Show());
        }

        [Fact]
        public void AGiftCodeGivesItsRewardsOnce()
        {
            var game = new GameSession();
            // WELCOME is typed and confirmed from the gift panel under the settings, and 30 frames
            // pass before the screen is read.
            game.Run("click MoreBtn", "click GiftBtn", "type InputField WELCOME", "click ConfirmBtn", "frames 30");
            var screen = game.Show();
            // After the reward the resource bar reads 300 and 150, and the notice names 50
            // diamonds.
            Assert.Contains("text \"300\"", Node(screen, "UIResourceBar(Clone)"));
            Assert.Contains("text \"150\"", Node(screen, "UIResourceBar(Clone)"));
            Assert.Contains("获得物品Diamondx50", screen);

            // After 60 more frames, a second, different code in the same session pays one Core
            // Chip.
            game.Run("frames 60", "type InputField CHIPS", "click ConfirmBtn", "frames 30");
            Assert.Contains("获得物品Core Chipx1", game.Show());
        }

        [Fact]
        public void UsedUnknownAndExpiredGiftCodesGiveNothing()
        {
            // WELCOME is saved as already redeemed, so this session starts with that code used.
            var game = GameSession.OnSave("{" + Coins200Diamonds3 + ",\"GIFT_SAVE_DATA\":{\"Dic\":{\"WELCOME\":true}}}");
            game.Run("click MoreBtn", "click GiftBtn");

            // Each pair is a code and the notice it must bring. For all three codes the bar must
            // keep 200 and 3.
            foreach (var (code, notice) in new[] { ("WELCOME", "兑换码已使用"), ("NOSUCH", "兑换码不存在"), ("EXPIRED", "兑换码失效") })
            {
                game.Run("type InputField " + code, "click ConfirmBtn");
                var screen = game.Show();
                Assert.Contains(notice, screen);
                Assert.Contains("text \"200\"", Node(screen, "UIResourceBar(Clone)"));
                Assert.Contains("text \"3\"", Node(screen, "UIResourceBar(Clone)"));
                // Runs 60 frames between codes, as the first gift test does between its two codes.
                game.Run("frames 60");
            }
        }

        // The first shown node whose line starts with name: that line and the lines indented under it.
        private static string Node(string screen, string name)
        {
            var lines = screen.Split('\n');
            // Matches on the trimmed start of each line, so indentation is ignored and only the
            // first matching line counts. A name that is not found fails the test with that name,
            // not with an index error.
            int start = Array.FindIndex(lines, line => line.TrimStart().StartsWith(name));
            Assert.True(start >= 0, "not on screen: " + name);
            // Depth is the count of leading whitespace characters. Following lines are taken while
            // they are indented deeper, so for a node at depth 4 the block ends at the next line
            // with 4 or fewer.
            int depth = lines[start].Length - lines[start].TrimStart().Length;
            int end = start + 1;
            while (end < lines.Length && lines[end].Length - lines[end].TrimStart().Length > depth)
            {
                end++;
            }
            // Joins the taken lines with newlines, so assertions that span lines, such as a button
            // and its Text, still match.
            return string.Join("\n", lines, start, end - start);
        }
    }
}
