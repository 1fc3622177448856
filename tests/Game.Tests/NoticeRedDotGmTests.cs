/*
 * Plays the GM panel, notices and red dots through GameSession and reads the printed node tree.
 * NoticeRoot cuts the text between the NoticeRoot and BattleUIRoot lines, so notice checks ignore
 * the rest of the screen. HasRedDot finds a node by name, optional parent and occurrence number,
 * then looks for a UIRedDot(Clone) exactly one level (two spaces) below it. Save checks first run
 * SaveSettles so the delayed write is on disk, and restarts on the same folder show what was
 * loaded.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The feedback layer: notices under the notice root, red dots on the buttons where something waits,
    /// and the GM panel the main window starts.
    /// </summary>
    public class NoticeRedDotGmTests
    {
        // Frames that let a change reach the save file (the game saves 0.5 s after the last change).
        private const string SaveSettles = "frames 40";

        [Fact]
        public void TheGmPanelGainsTypedItemsWithANoticeThatGoes()
        {
            var game = new GameSession();
            // The GM controls stay hidden until ToggleBtn is pressed.
            Assert.DoesNotContain("GainBtn", game.Show());

            // The typed text is comma-separated, with 1 for items and 2 for equips, then an id and
            // a count. 1,1000,50 adds 50 to the starting 200, giving 250.
            var screen = game.Run("click ToggleBtn", "type InputField 1,1000,50", "click GainBtn", "show");
            Assert.Contains("text \"250\"", screen);
            Assert.Contains("Label \"获得物品Coinx50\"", NoticeRoot(screen));

            screen = game.Run("type InputField 1,1001,5", "click GainBtn", "frames 30", "show");
            // 1,1001,5 raises the 100 shown at start to 105.
            Assert.Contains("text \"105\"", screen);
            Assert.Contains("Label \"获得物品Diamondx5\"", NoticeRoot(screen));

            // The notice lives one second.
            game.Run("frames 70");
            Assert.DoesNotContain("UINoticeItem", NoticeRoot(game.Show()));

            // A gain text without a count gains nothing.
            screen = game.Run("type InputField 1,1000", "click GainBtn", "show");
            Assert.Contains("text \"250\"", screen);
            Assert.DoesNotContain("UINoticeItem", NoticeRoot(screen));

            // Two of an equip are two equips.
            game.Run("type InputField 2,101,2", "click GainBtn", SaveSettles);
            // Each equip is its own save entry, so a count of 2 adds two entries with Id 101.
            Assert.Equal(2, game.ReadSave()["EQUIP_SAVA_DATA"].AsArray().Count(e => (int)e["Id"] == 101));

            game.Run("click ToggleBtn");
            Assert.DoesNotContain("GainBtn", game.Show());
        }

        [Fact]
        public void TheGmPanelGivesTheEquipSetTheCollectiblesAndALevel()
        {
            var game = new GameSession();
            var screen = game.Show();
            Assert.False(HasRedDot(screen, "BagBtn"));
            Assert.False(HasRedDot(screen, "CollectionBtn"));

            game.Run("click ToggleBtn", "click GainEquipBtn", "click TreasureHuntBtn", "click PlayerUpgradeBtn", "frames 20");
            screen = game.Show();
            // The gained equip set and collectibles light the bag and collection dots, and the
            // level up shows level 2.
            Assert.True(HasRedDot(screen, "BagBtn"));
            Assert.True(HasRedDot(screen, "CollectionBtn"));
            Assert.Contains("LevelLabel \"2\"", screen);
            Assert.Contains("text \"120\"", screen);

            game.Run(SaveSettles);
            var save = game.ReadSave();
            var equips = save["EQUIP_SAVA_DATA"].AsArray().Select(e => (int)e["Id"]).OrderBy(i => i);
            // Sorted, so the order the game adds equips in does not matter; the set must match
            // exactly.
            Assert.Equal(new[] { 1001, 1005, 1014, 1015, 1024, 1025, 1034, 1035, 1044, 1045, 1054, 1055 }, equips);
            var treasures = save["TREASURE_SAVE_DATA"]["TreasureCountDic"].AsObject();
            // Range(1001, 9) gives 1001 to 1009, compared with the sorted keys as strings.
            Assert.Equal(Enumerable.Range(1001, 9).Select(i => i.ToString()), treasures.Select(p => p.Key).OrderBy(k => k));
        }

        [Fact]
        public void PlayerLevelUpsShowTheirNoticesOneAfterAnother()
        {
            var game = new GameSession();
            // One level up unlocks Cannon, and its two notices appear within 30 frames.
            game.Run("click ToggleBtn", "click PlayerUpgradeBtn", "frames 30");
            var notices = NoticeRoot(game.Show());
            Assert.Contains("Label \"解锁防御塔<color=#00B416>Cannon</color>\"", notices);
            Assert.Contains("Label \"玩家等级提升至2级\"", notices);

            // Level 3 unlocks four towers: its own notice comes fifth, half a second apart.
            game.Run("frames 90", "click PlayerUpgradeBtn", "frames 120");
            var screen = game.Show();
            Assert.Contains("LevelLabel \"3\"", screen);
            Assert.Contains("Label \"玩家等级提升至3级\"", NoticeRoot(screen));
            Assert.Contains("text \"300\"", screen);
        }

        [Fact]
        public void TheGmPanelSetsTheSignInDayAndStartsAStage()
        {
            var game = new GameSession();
            // Typing 2 before DaySignSetBtn makes the sign-in window select day 3.
            var screen = game.Run("click ToggleBtn", "type InputField 2", "click DaySignSetBtn", "click DaySignBtn", "show");
            Assert.Matches(new Regex("SelectedSign\\s+DayText \"3\""), screen);
            // The day set is saved: a restart shows it too.
            game.Run(SaveSettles);
            // The restart reads the saved day, so the same day 3 is selected.
            game = new GameSession(game.SaveDir);
            screen = game.Run("click DaySignBtn", "show");
            Assert.Matches(new Regex("SelectedSign\\s+DayText \"3\""), screen);
            screen = game.Run("click Button#3", "show");
            Assert.Contains("text \"120\"", screen);

            // Typing 2 and StageBtn start a stage whose progress and modifier text show, with
            // energy still at 30/30.
            screen = game.Run("click CloseBtn", "click ToggleBtn", "type InputField 2", "click StageBtn", "frames 20", "show");
            Assert.Contains("UIStageProgress(Clone)", screen);
            Assert.Contains("怪物受到火焰伤害增加: 20%", screen);
            Assert.Contains("text \"30/30\"", screen);
        }

        [Fact]
        public void TheGmPanelResetsTheEndlessCountAndClearsTheSave()
        {
            var game = new GameSession();
            var save = game.ReadSave();
            // Marks both endless runs used, so the GM reset has something to undo.
            save["COMMON_VALUE_SAVE_DATA"] = new JsonObject { ["Dic"] = new JsonObject { ["4"] = 2 } };
            game.WriteSave(save);
            game = new GameSession(game.SaveDir);

            // The path picks the GM panel's EndlessBtn, not the main screen's.
            game.Run("click ToggleBtn", "click GMPanelRoot/EndlessBtn", SaveSettles);
            Assert.Equal(0, (int)game.ReadSave()["COMMON_VALUE_SAVE_DATA"]["Dic"]["4"]);

            // The gained coins are saved before ClearSavingBtn, so the empty object proves the
            // clear. A new session on it starts again at 200.
            game.Run("type InputField 1,1000,50", "click GainBtn", SaveSettles, "click ClearSavingBtn");
            Assert.Empty(game.ReadSave());
            Assert.Contains("text \"200\"", new GameSession(game.SaveDir).Show());
        }

        [Fact]
        public void FirstVisitDotsGoForTheDayAndComeBackTheNextDay()
        {
            var game = new GameSession();
            var screen = game.Show();
            // A fresh game shows the first-visit dots on shop, treasure and endless.
            Assert.True(HasRedDot(screen, "ShopBtn"));
            Assert.True(HasRedDot(screen, "TreasureBtn"));
            Assert.True(HasRedDot(screen, "EndlessBtn"));

            // Visiting the shop and closing it with MaskBtn clears its dot, and the saved state
            // keeps it off after a restart.
            game.Run("click ShopBtn", "click MaskBtn", SaveSettles);
            Assert.False(HasRedDot(game.Show(), "ShopBtn"));
            game = new GameSession(game.SaveDir);
            Assert.False(HasRedDot(game.Show(), "ShopBtn"));

            var save = game.ReadSave();
            var stamps = save["TIMESTAMP_SAVE_DATA"]["Dic"].AsObject();
            // Moving stamp 8 back 86400 seconds brings the shop dot back on the next session.
            // Treasure and endless were never visited, so only the shop shows the return.
            stamps["8"] = (long.Parse(stamps["8"].ToString()) - 86400).ToString();
            game.WriteSave(save);
            screen = new GameSession(game.SaveDir).Show();
            Assert.True(HasRedDot(screen, "ShopBtn"));
            Assert.True(HasRedDot(screen, "TreasureBtn"));
            Assert.True(HasRedDot(screen, "EndlessBtn"));
        }

        [Fact]
        public void TaskSignInAndTechDotsGoWhenDone()
        {
            var game = new GameSession();
            var screen = game.Show();
            Assert.True(HasRedDot(screen, "TaskBtn"));
            Assert.True(HasRedDot(screen, "DaySignBtn"));
            Assert.True(HasRedDot(screen, "TechBtn"));

            // Completing the first task operation clears the task dot.
            game.Run("click TaskBtn", "click OperationBtn#1", "click CloseBtn");
            Assert.False(HasRedDot(game.Show(), "TaskBtn"));

            // The day's reward alone leaves the dot: the one-day box waits too.
            game.Run("click DaySignBtn", "click Button#1");
            Assert.True(HasRedDot(game.Show(), "DaySignBtn"));
            // A failure shows its notice too.
            Assert.Contains("Label \"今日已签到\"", NoticeRoot(game.Run("frames 30", "click Button#1", "frames 30", "show")));
            // Only once Button#4 is taken as well does the sign-in dot go.
            game.Run("click Button#4", "click CloseBtn");
            Assert.False(HasRedDot(game.Show(), "DaySignBtn"));

            // Both tech tabs show dots. One UpgradeBtn press clears the core tab's dot, while the
            // tower tab's dot stays.
            screen = game.Run("click TechBtn", "show");
            Assert.True(HasRedDot(screen, "CoreTechBtn"));
            Assert.True(HasRedDot(screen, "TowerTechBtn"));
            screen = game.Run("click UpgradeBtn", "show");
            Assert.False(HasRedDot(screen, "CoreTechBtn"));
            Assert.True(HasRedDot(screen, "TowerTechBtn"));
        }

        [Fact]
        public void TheBagDotShowsAnEquipToPutOnOrToLevelUp()
        {
            var game = new GameSession();
            Assert.False(HasRedDot(game.Show(), "BagBtn"));
            // A gained equip 101 that no tower wears lights the bag dot.
            game.Run("click ToggleBtn", "type InputField 2,101,1", "click GainBtn", SaveSettles);
            Assert.True(HasRedDot(game.Show(), "BagBtn"));

            // On tower 1 (as the bag's one-key equip saves it): a level up waits while the coins pay for it.
            var save = game.ReadSave();
            var guid = save["EQUIP_SAVA_DATA"][0]["Guid"].ToString();
            // The map is written both ways: tower 1, inner key 1, holds the guid, and the guid
            // maps back to tower 1.
            save["EQUIP_MAP_SAVA_DATA"] = new JsonObject
            {
                ["TowerEquipMap"] = new JsonObject { ["1"] = new JsonObject { ["1"] = guid } },
                ["EquipTowerMap"] = new JsonObject { [guid] = 1 },
            };
            game.WriteSave(save);
            // Worn, with the fresh game's coins, the dot stays for the level up.
            Assert.True(HasRedDot(new GameSession(game.SaveDir).Show(), "BagBtn"));

            // With only 5 coins the dot goes.
            save["ITEM_SAVE_DATA"] = new JsonArray(new JsonObject { ["Id"] = 1000, ["Count"] = 5 });
            game.WriteSave(save);
            Assert.False(HasRedDot(new GameSession(game.SaveDir).Show(), "BagBtn"));

            save["ITEM_SAVE_DATA"] = new JsonArray(new JsonObject { ["Id"] = 1000, ["Count"] = 200 });
            // With 200 coins but the equip at Level 3, no dot shows either.
            save["EQUIP_SAVA_DATA"][0]["Level"] = 3;
            game.WriteSave(save);
            Assert.False(HasRedDot(new GameSession(game.SaveDir).Show(), "BagBtn"));
        }

        [Fact]
        public void ACollectibleDotGoesOnceItIsActivated()
        {
            var game = new GameSession();
            // 3,1,1 gains collectible 1, which lights the collection dot and only Cell1's button
            // dot.
            game.Run("click ToggleBtn", "type InputField 3,1,1", "click GainBtn");
            Assert.True(HasRedDot(game.Show(), "CollectionBtn"));

            var screen = game.Run("click CollectionBtn", "show");
            Assert.True(HasRedDot(screen, "Cell1/Btn"));
            Assert.False(HasRedDot(screen, "Cell2/Btn"));
            // Cell1/Btn#1 activates it; after closing, the main screen's dot is gone.
            screen = game.Run("click Cell1/Btn#1", "click CloseBtn", "show");
            Assert.False(HasRedDot(screen, "CollectionBtn"));
        }

        [Fact]
        public void TheMergeTabDotWaitsForFourSameEquipsAndGoesOnceTheyAreMerged()
        {
            var game = new GameSession();
            game.Run("click ToggleBtn", "type InputField 2,101,3", "click GainBtn", "click ToggleBtn");
            Assert.False(HasRedDot(game.Run("click BagBtn", "show"), "UIBagToggle(Clone)#3"));

            game.Run("click CloseBtn", "click ToggleBtn", "type InputField 2,101,1", "click GainBtn", "click ToggleBtn");
            var screen = game.Run("click BagBtn", "show");
            Assert.True(HasRedDot(screen, "UIBagToggle(Clone)#3"));

            // Selecting the four equips and pressing CompositeBtn merges them, and the tab's dot
            // goes.
            screen = game.Run("click UIBagToggle(Clone)#3", "click ItemBtn#1", "click ItemBtn#2", "click ItemBtn#3",
                "click ItemBtn#4", "click CompositeBtn", "frames 20", "show");
            Assert.False(HasRedDot(screen, "UIBagToggle(Clone)#3"));
        }

        /// <summary>The lines under the notice root.</summary>
        private static string NoticeRoot(string screen)
        {
            // Both markers are matched with two leading spaces, so only nodes at that depth count.
            // The search for the end starts at start, so BattleUIRoot must come later; if either
            // is missing, IndexOf gives -1 and the cut throws.
            var start = screen.IndexOf("  NoticeRoot", StringComparison.Ordinal);
            var end = screen.IndexOf("  BattleUIRoot", start, StringComparison.Ordinal);
            return screen.Substring(start, end - start);
        }

        /// <summary>
        /// Whether the button named name (the N-th shown with NAME#N; the first otherwise) has a red dot among
        /// its children; with a path "Parent/Name", whether the parent has one.
        /// </summary>
        private static bool HasRedDot(string screen, string name)
        {
            var lines = screen.Split('\n');
            var hash = name.Split('#');
            // NAME#N passes over N-1 earlier matches: Button#3 skips two.
            var skip = hash.Length > 1 ? int.Parse(hash[1]) - 1 : 0;
            var parts = hash[0].Split('/');
            for (int i = 0; i < lines.Length; i++)
            {
                if (NodeName(lines[i]) != parts[parts.Length - 1])
                {
                    continue;
                }
                // The parent is checked before the skip count, so #N counts only lines under the
                // right parent.
                if (parts.Length > 1 && !HasParent(lines, i, parts[parts.Length - 2]))
                {
                    continue;
                }
                // Tested, then decremented: with skip 2, the first two matches are passed and the
                // third is used.
                if (skip-- > 0)
                {
                    continue;
                }
                // A parent path ending at a button: the red dot is the button's sibling in the cell.
                var owner = parts.Length > 1 ? ParentLine(lines, i) : i;
                var indent = Indent(lines[owner]);
                // Walks the owner's subtree (the following lines indented deeper) and accepts only
                // a direct child, exactly two spaces deeper.
                for (int j = owner + 1; j < lines.Length && Indent(lines[j]) > indent; j++)
                {
                    if (Indent(lines[j]) == indent + 2 && lines[j].Trim() == "UIRedDot(Clone)")
                    {
                        return true;
                    }
                }
                // Only the chosen match is examined; a later node with the same name is never
                // looked at.
                return false;
            }
            // A name that is not on screen throws instead of returning false, so a mistyped name
            // fails the test.
            throw new InvalidOperationException("not on screen: " + name);
        }

        private static string NodeName(string line)
        {
            var text = line.Trim();
            var cut = text.IndexOfAny(new[] { ' ', '"' });
            // The name ends at the first space or quote: 'StartBtn [button]' gives StartBtn, and
            // 'text "30/30"' gives text.
            return cut < 0 ? text : text.Substring(0, cut).Trim();
        }

        /// <summary>
        /// Counts leading spaces only; the printout indents by two per level.
        /// </summary>
        private static int Indent(string line) => line.Length - line.TrimStart(' ').Length;

        private static int ParentLine(string[] lines, int i)
        {
            var indent = Indent(lines[i]);
            for (int k = i - 1; k >= 0; k--)
            {
                if (Indent(lines[k]) < indent)
                {
                    return k;
                }
            }
            return 0;
        }

        private static bool HasParent(string[] lines, int i, string parent) => NodeName(lines[ParentLine(lines, i)]) == parent;
    }
}
