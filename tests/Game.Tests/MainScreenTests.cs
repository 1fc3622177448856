/*
 * Checks the main screen of a fresh game (30/30 energy, two currency amounts, the first stage's
 * name and the main buttons), and that a second session on the same folder loads a hand-written
 * coin count.
 */
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    public class MainScreenTests
    {
        [Fact]
        public void AFreshGameShowsTheMainScreenAndTheNextStartReadsTheSave()
        {
            var game = new GameSession();
            var screen = game.Show();

            Assert.Contains("text \"30/30\"", screen);
            Assert.Contains("text \"200\"", screen);
            Assert.Contains("text \"100\"", screen);
            Assert.Contains("StageLabel \"Meadow\"", screen);
            Assert.Contains("StartButton [button]", screen);
            Assert.Contains("ShopBtn [button]", screen);
            Assert.Contains("TechBtn [button]", screen);

            // Items are saved once they change; a fresh save holds none, so the test writes the coins.
            var save = game.ReadSave();
            // Replaces the whole item list with a single entry, so the restart must show 777.
            save["ITEM_SAVE_DATA"] = new JsonArray(new JsonObject { ["Id"] = 1000, ["Count"] = 777 });
            game.WriteSave(save);

            var next = new GameSession(game.SaveDir);
            Assert.Contains("text \"777\"", next.Show());
        }
    }
}
