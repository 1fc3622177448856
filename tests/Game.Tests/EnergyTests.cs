using System;
using System.Text.Json.Nodes;
using System.Threading;
using GameScripts;
using Xunit;

namespace Game.Tests
{
    public class EnergyTests
    {
        // A game started on a save that holds only the given JSON (the rest is a fresh game).
        private static long Now() => GameUtils.GetUnixTimestamp();

        [Fact]
        public void BuyingEnergyPaysDiamondsAddsEnergyAndCountsTodaysPurchase()
        {
            var game = new GameSession();
            // btn#1 opens the energy purchase window.
            game.Run("click btn#1");
            Assert.Contains("CountLabel \"0/3\"", game.Show());

            game.Run("click PurchaseBtn", "frames 30");
            var screen = game.Show();

            // One purchase adds 10 energy to the fresh 30 and may go past the 30 maximum. Diamonds
            // go from 100 to 80.
            Assert.Contains("text \"40/30\"", screen);
            Assert.Contains("text \"80\"", screen);
            Assert.Contains("CountLabel \"1/3\"", screen);
            Assert.Contains("Label \"获得物品Energyx10\"", screen);
            var save = game.ReadSave();
            // Common value key 0 counts today's purchases, and daily task count 2 tracks the
            // purchase task.
            Assert.Equal(1, (int)save["COMMON_VALUE_SAVE_DATA"]["Dic"]["0"]);
            Assert.Equal(1, (int)save["DAILY_TASK_SAVE_DATA"]["Dic"]["2"]);
        }

        [Fact]
        public void TodaysLimitRefusesAPurchaseUntilTheNextDay()
        {
            var today = Now().ToString();
            // Item 1001 is diamonds and 1003 is energy. Three purchases are already made today.
            var game = GameSession.OnSave("{\"ITEM_SAVE_DATA\":[{\"Id\":1001,\"Count\":100},{\"Id\":1003,\"Count\":5}]," +
                               "\"COMMON_VALUE_SAVE_DATA\":{\"Dic\":{\"0\":3}}," +
                               "\"TIMESTAMP_SAVE_DATA\":{\"Dic\":{\"1\":\"" + today + "\"}}}");
            game.Run("click btn#1", "click PurchaseBtn", "frames 30");
            var screen = game.Show();

            Assert.Contains("CountLabel \"3/3\"", screen);
            // A refused purchase changes neither energy nor diamonds.
            Assert.Contains("Label \"今日购买次数已达上限\"", screen);
            Assert.Contains("text \"5/30\"", screen);
            Assert.Contains("text \"100\"", screen);

            // The same three purchases made yesterday: today starts again at 0.
            var save = game.ReadSave();
            // Only the day moves back. The saved count of 3 stays but now belongs to the previous
            // day.
            save["TIMESTAMP_SAVE_DATA"]["Dic"]["1"] = (Now() - 86400).ToString();
            game.WriteSave(save);
            var next = new GameSession(game.SaveDir);
            next.Run("click btn#1");
            Assert.Contains("CountLabel \"0/3\"", next.Show());
            next.Run("click PurchaseBtn");
            screen = next.Show();
            Assert.Contains("CountLabel \"1/3\"", screen);
            // 5 + 10 = 15 energy and 100 − 20 = 80 diamonds.
            Assert.Contains("text \"15/30\"", screen);
            Assert.Contains("text \"80\"", screen);
        }

        [Fact]
        public void TooFewDiamondsPayNothing()
        {
            // 15 diamonds are fewer than the 20 a purchase costs.
            var game = GameSession.OnSave("{\"ITEM_SAVE_DATA\":[{\"Id\":1001,\"Count\":15},{\"Id\":1003,\"Count\":5}]}");
            game.Run("click btn#1", "click PurchaseBtn", "frames 30");
            var screen = game.Show();

            Assert.Contains("Label \"<color=#FF2323>Diamond</color> 数量不足\"", screen);
            Assert.Contains("CountLabel \"0/3\"", screen);
            Assert.Contains("text \"5/30\"", screen);
            Assert.Contains("text \"15\"", screen);
        }

        [Fact]
        public void AStageTooDearForTheEnergyLeftOpensThePurchaseWindow()
        {
            // Stage 1 cleared with three stars, so it can be swept (5 energy) at player level 2.
            var game = GameSession.OnSave("{\"PLAYER_SAVE_DATA\":{\"Level\":2,\"Exp\":0}," +
                               "\"STAGE_SAVE_DATA\":[{\"StageIndex\":1,\"State\":4}]," +
                               "\"ITEM_SAVE_DATA\":[{\"Id\":1003,\"Count\":4},{\"Id\":1001,\"Count\":50}]}");
            // A sweep needs 5 energy and only 4 are left.
            game.Run("click LeftButton", "frames 30", "click SweepButton");
            var screen = game.Show();

            Assert.Contains("UIEnergyPurchaseView(Clone)", screen);
            Assert.Contains("text \"4/30\"", screen);
            Assert.DoesNotContain("UICommonRewardView", screen);
            game.Run("click PurchaseBtn");
            // 4 + 10 = 14.
            Assert.Contains("text \"14/30\"", game.Show());
        }

        [Fact]
        public void AtStartEnergyRecoversForTheTimeClosedUpToTheMaximum()
        {
            // Closed 5 intervals and a half: 5 energy; the unfinished half is kept for the next one.
            var start = Now();
            var game = GameSession.OnSave("{\"ITEM_SAVE_DATA\":[{\"Id\":1003,\"Count\":5}]," +
                               "\"TIMESTAMP_SAVE_DATA\":{\"Dic\":{\"0\":\"" + (start - 330) + "\"}}}");
            // 330 s at 60 s per interval is 5 intervals and 30 s: 5 + 5 = 10 energy.
            Assert.Contains("text \"10/30\"", game.Show());
            // The start of recovery moves forward by whole intervals only: start − 330 + 5 × 60 =
            // start − 30.
            Assert.Equal(start - 30, long.Parse((string)game.ReadSave()["TIMESTAMP_SAVE_DATA"]["Dic"]["0"]));

            // Closed a long time with 28: never past the maximum.
            var full = GameSession.OnSave("{\"ITEM_SAVE_DATA\":[{\"Id\":1003,\"Count\":28}]," +
                               "\"TIMESTAMP_SAVE_DATA\":{\"Dic\":{\"0\":\"" + (Now() - 6000) + "\"}}}");
            // 6000 s is 100 intervals, but 28 energy rises only to 30.
            Assert.Contains("text \"30/30\"", full.Show());

            // Singapore was 7:30 ahead of UTC in 1970 and is 8 ahead now: the same 5 intervals and a half.
            var zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Asia/Singapore");
            // Clears the cached local zone so the TZ change takes effect.
            TimeZoneInfo.ClearCachedData();
            try
            {
                var singapore = GameSession.OnSave("{\"ITEM_SAVE_DATA\":[{\"Id\":1003,\"Count\":5}]," +
                                   "\"TIMESTAMP_SAVE_DATA\":{\"Dic\":{\"0\":\"" + (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 330) + "\"}}}");
                Assert.Contains("text \"10/30\"", singapore.Show());
            }
            finally
            {
                // Restored even on failure, so later tests run in the original zone.
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void WhileRunningEnergyRisesWhenTheIntervalEnds()
        {
            // One interval and 50 s closed: one energy at start, the next 10 s later (not at the first tick);
            // the 10 s leave room for a slow start.
            var start = Now();
            // 110 s is one 60 s interval plus 50 s, so the second energy is due at start + 10.
            var game = GameSession.OnSave("{\"ITEM_SAVE_DATA\":[{\"Id\":1003,\"Count\":5}]," +
                               "\"TIMESTAMP_SAVE_DATA\":{\"Dic\":{\"0\":\"" + (start - 110) + "\"}}}");
            Thread.Sleep(1200);
            game.Run("frames 5");
            Assert.Contains("text \"6/30\"", game.Show());

            // Waits until start + 12 so the interval ending at start + 10 has surely passed.
            while (Now() < start + 12)
            {
                Thread.Sleep(100);
            }
            game.Run("frames 5");
            Assert.Contains("text \"7/30\"", game.Show());

            // The next interval counts from the end of this one, not from the tick that saw it end.
            game.Run("frames 31");
            // start − 110 + 2 × 60 = start + 10.
            Assert.Equal(start + 10, long.Parse((string)game.ReadSave()["TIMESTAMP_SAVE_DATA"]["Dic"]["0"]));
        }
    }
}
