/*
 * Each test writes a save with a known bag and equip list, opens a new GameSession on that save
 * folder, and drives it with text commands passed to Run: "click <node>" with an optional "#n" to
 * pick among nodes of the same name, "tap plot_n", "frames n" and "show". It then checks two
 * things: the screen text that "show" returns, searched for label lines, and the save file read
 * back from disk. The helpers are not independent of the game: each read of the save first runs
 * more frames, so the checks themselves move the game forward.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The bag (items, packages) and equipment (equip, level up, reset, refine, merge), played from the bag button.
    /// </summary>
    public class BagEquipTests
    {
        // Saved equips: g1-g4 Scope (101, g2 at level 2), g5 Cannon Sight (103, tower 2 only), g6 Scope+ (102).
        private static GameSession StartWithBag(int coins = 200, int playerLevel = 1)
        {
            // The first session is used only to get the default save and its folder. The edited
            // save is written there, and the second session, opened on the same folder, is the one
            // the test plays, so it starts from the seeded data.
            var fresh = new GameSession();
            var save = fresh.ReadSave();
            // Item 1000 is the coin stock and takes the coins argument. The tests below also use
            // 1001 as diamonds, 1007 as the choose-one package and 1008 as the random package.
            save["ITEM_SAVE_DATA"] = new JsonArray(Item(1003, 30), Item(1000, coins), Item(1001, 100),
                Item(1006, 3), Item(1007, 2), Item(1008, 2));
            save["EQUIP_SAVA_DATA"] = new JsonArray(Equip("g1", 101, 1), Equip("g2", 101, 2), Equip("g3", 101, 1),
                Equip("g4", 101, 1), Equip("g5", 103, 1), Equip("g6", 102, 1));
            // The level-2 tests need it to reach tower 2 with RightBtn.
            save["PLAYER_SAVE_DATA"] = new JsonObject { ["Level"] = playerLevel, ["Exp"] = 0 };
            fresh.WriteSave(save);
            return new GameSession(fresh.SaveDir);
        }

        private static JsonObject Item(int id, int count) => new JsonObject { ["Id"] = id, ["Count"] = count };

        private static JsonObject Equip(string guid, int id, int level)
        {
            // Every equip gets entry 1 with 600. All but id 103 also get entry 2 with 1000, so g5
            // has a single entry.
            var entries = new JsonObject { ["1"] = Entry(1, 600) };
            if (id != 103)
            {
                entries["2"] = Entry(2, 1000);
            }
            return new JsonObject { ["Guid"] = guid, ["Id"] = id, ["Level"] = level, ["DicEquipEntry"] = entries };
        }

        private static JsonObject Entry(int entryId, int param) =>
            new JsonObject { ["EntryId"] = entryId, ["UsedParams"] = new JsonArray(param) };

        // The game writes its save file half a second after a change.
        private static JsonObject Saved(GameSession game)
        {
            // The 31 frames run before every read. SavedCount and SavedEquip both call Saved, so a
            // test that asserts three counts advances the game 93 frames.
            game.Run("frames 31");
            return game.ReadSave();
        }

        /// <summary>
        /// An item that is missing from the save counts as 0 here, because FirstOrDefault on an
        /// empty int sequence gives 0.
        /// </summary>
        private static int SavedCount(GameSession game, int itemId) =>
            Saved(game)["ITEM_SAVE_DATA"].AsArray().Where(i => (int)i["Id"] == itemId).Select(i => (int)i["Count"]).FirstOrDefault();

        /// <summary>
        /// Null when the guid is no longer saved, for example after it is used up in a merge.
        /// </summary>
        private static JsonNode SavedEquip(GameSession game, string guid) =>
            Saved(game)["EQUIP_SAVA_DATA"].AsArray().FirstOrDefault(e => (string)e["Guid"] == guid);

        /// <summary>
        /// Counts the UIEquip(Clone) nodes after the first ItemView in the screen text. Split gives
        /// one more piece than there are matches, so two matches give 3 pieces and a result of 2. A
        /// screen without ItemView makes Substring throw.
        /// </summary>
        private static int ListedEquips(string screen) =>
            screen.Substring(screen.IndexOf("ItemView")).Split("UIEquip(Clone)").Length - 1;

        [Fact]
        public void ViewingAnItemShowsItsInfoAndUsingARandomPackageGivesOneOfItsContents()
        {
            var game = StartWithBag();
            // ItemBtn#3 is the Lucky Box, item 1008.
            var screen = game.Run("click BagBtn", "click ItemBtn#3", "show");
            Assert.Contains("NameLabel \"Lucky Box\"", screen);
            Assert.Contains("DesLabel \"A random reward\"", screen);
            Assert.Contains("CountLabel \"数量: 2\"", screen);

            screen = game.Run("click UseBtn", "show");
            Assert.Contains("TitleLabel \"恭喜获得\"", screen);
            Assert.Equal(1, SavedCount(game, 1008));
            // The reward is random, so both outcomes are accepted. In each branch the other
            // currency must stay unchanged: Coin adds 50 to 200, while Diamond adds 5 to 100.
            if (screen.Contains("NameLabel \"Coin\""))
            {
                Assert.Equal((250, 100), (SavedCount(game, 1000), SavedCount(game, 1001)));
            }
            else
            {
                Assert.Contains("NameLabel \"Diamond\"", screen);
                Assert.Equal((200, 105), (SavedCount(game, 1000), SavedCount(game, 1001)));
            }
        }

        [Fact]
        public void AChooseOnePackageAsksForAChoiceThenGivesTheChosenEntry()
        {
            var game = StartWithBag();
            // Using the package twice without picking an entry gives only the prompts. The count
            // of 1007 staying at 2 shows that nothing was spent.
            var screen = game.Run("click BagBtn", "click ItemBtn#2", "click UseBtn", "click UseBtn", "show");
            Assert.Contains("ContentLabel \"请选择一个道具\"", screen);
            Assert.Contains("Label \"请选择一个物品\"", screen);
            Assert.Equal(2, SavedCount(game, 1007));

            // The entries follow the bag's items in show order: Coin x100 is #4, Diamond x10 is #5.
            screen = game.Run("click ItemBtn#5", "click UseBtn", "show");
            Assert.Contains("TitleLabel \"恭喜获得\"", screen);
            Assert.Contains("CountLabel \"10\"", screen);
            // Package 1007 drops from 2 to 1, coins stay at 200, and diamonds go from 100 to 110.
            Assert.Equal((1, 200, 110), (SavedCount(game, 1007), SavedCount(game, 1000), SavedCount(game, 1001)));
        }

        [Fact]
        public void EquippingUnequippingAndOneKeyEquipChangeTheTowerTotals()
        {
            var game = StartWithBag();
            // The equip tab lists Scope+ first (best quality), its info window equips it into slot 1.
            var screen = game.Run("click BagBtn", "click UIBagToggle(Clone)#2", "click ItemBtn#1", "show");
            Assert.Contains("NameLabel \"Scope+\"", screen);
            Assert.Contains("ValueLabel \"攻击: <color=#3ebb5a>+11</color>\"", screen);

            screen = game.Run("click EquipBtn", "show");
            Assert.Contains("AttackLabel \"攻击: 11\"", screen);
            // TowerEquipMap maps a tower, then a slot, to an equip guid. EquipTowerMap maps a guid
            // to a tower, and 0 marks an equip that is worn by none.
            Assert.Equal("g6", (string)Saved(game)["EQUIP_MAP_SAVA_DATA"]["TowerEquipMap"]["1"]["1"]);

            // Another Scope into the same slot: Scope+ goes back to the bag.
            screen = game.Run("click ItemBtn#2", "click EquipBtn", "show");
            // ItemBtn#2 is Scope g2 at level 2, which gives +8.
            Assert.Contains("AttackLabel \"攻击: 8\"", screen);
            Assert.Equal(0, (int)Saved(game)["EQUIP_MAP_SAVA_DATA"]["EquipTowerMap"]["g6"]);

            // The worn equip's EquipBtn takes it off, and the next EquipBtn click brings the
            // attack back to Scope+'s 11.
            screen = game.Run("click ItemBtn#1", "click EquipBtn", "show");
            Assert.Contains("AttackLabel \"攻击: 0\"", screen);

            screen = game.Run("click EquipBtn", "show");
            Assert.Contains("AttackLabel \"攻击: 11\"", screen);
        }

        [Fact]
        public void AnEquipLevelsUpOnceOrAsFarAsTheCoinsGoAndResetGivesTheCostsBack()
        {
            var game = StartWithBag();
            // Scope g2 (level 2) is second in the list; level 3 costs 20 coins and is its top level.
            game.Run("click BagBtn", "click UIBagToggle(Clone)#2", "click ItemBtn#2", "click UpgradeBtn");
            Assert.Equal(3, (int)SavedEquip(game, "g2")["Level"]);
            // The coins go from 200 to 180.
            Assert.Equal(180, SavedCount(game, 1000));

            var screen = game.Run("click UpgradeBtn", "show");
            Assert.Contains("Label \"装备已达到最高等级\"", screen);
            Assert.Equal(180, SavedCount(game, 1000));

            game.Run("click ResetBtn");
            Assert.Equal(1, (int)SavedEquip(game, "g2")["Level"]);
            // The reset returns both level costs: 180 + 10 + 20 = 210.
            Assert.Equal(210, SavedCount(game, 1000));

            screen = game.Run("click AutoUpgradeBtn", "show");
            Assert.Contains("ValueLabel \"攻击: <color=#3ebb5a>+10</color>\"", screen);
            Assert.Equal(3, (int)SavedEquip(game, "g2")["Level"]);
            // Auto upgrade spends the same 10 + 20, so 210 becomes 180 again, and level 3 shows
            // +10.
            Assert.Equal(180, SavedCount(game, 1000));
        }

        [Fact]
        public void RefiningPaysForTheLocksKeepsTheLockedEntryAndTheTowersFollowTheNewEntries()
        {
            // Scope+ g6 with a second entry no refine gives (attack +100%), worn by tower 1; a Gun on plot 2.
            var fresh = StartWithBag();
            var save = Saved(fresh);
            // Index 5 is g6, the sixth equip written by StartWithBag. Its key "2" now holds entry
            // 1 with 10000, so the attack of 22 is Scope+'s 11 doubled.
            save["EQUIP_SAVA_DATA"][5]["DicEquipEntry"]["2"] = Entry(1, 10000);
            // A Gun tower, t1 of type 1, stands on plot 2 so that the field can be checked later.
            save["PLOT_SAVE_DATA"] = new JsonArray(new JsonObject { ["Index"] = 2, ["State"] = 2 });
            save["TOWER_SAVE_DATA"] = new JsonArray(new JsonObject { ["Guid"] = "t1", ["Type"] = 1, ["Level"] = 1, ["PlotId"] = 2 });
            fresh.WriteSave(save);
            var game = new GameSession(fresh.SaveDir);
            var screen = game.Run("click BagBtn", "click UIBagToggle(Clone)#2", "click ItemBtn#1", "click EquipBtn", "show");
            Assert.Contains("AttackLabel \"攻击: 22\"", screen);

            // MaskBtn#2 locks an entry. The 100/10 on screen matches diamonds owned against the
            // cost, which the drop from 100 to 90 after refining confirms.
            screen = game.Run("click ItemBtn#1", "click RefineBtn", "click MaskBtn#2", "show");
            Assert.Contains("TitleLabel \"装备洗炼\"", screen);
            Assert.Contains("LockSign", screen);
            Assert.Contains("100/10", screen);

            game.Run("click RefineBtn");
            Assert.Equal(90, SavedCount(game, 1001));
            var entries = SavedEquip(game, "g6")["DicEquipEntry"];
            // The locked entry 1 keeps its 600.
            Assert.Equal(600, (int)entries["1"]["UsedParams"][0]);
            Assert.NotNull(entries["2"]);

            // The tower's totals and the Gun on the field (attack 10) follow the new entries.
            screen = game.Run("click ItemBtn#1", "show");
            var attack = Regex.Match(screen, "攻击: <color=#3ebb5a>\\+(\\d+)<").Groups[1].Value;
            // The doubling entry is replaced, so the bag's attack differs from 22. The tower
            // totals must show the same new value.
            Assert.NotEqual("22", attack);
            Assert.Contains("AttackLabel \"攻击: " + attack + "\"", screen);
            screen = game.Run("click CloseBtn", "click MoreBtn#2", "tap plot_2", "show");
            // The field tower's attack is the Gun's 10 plus the equip's attack.
            Assert.Contains("AttackLabel \"攻击: " + (10 + int.Parse(attack)) + "\"", screen);
        }

        [Fact]
        public void MergingFourSameEquipsMakesTheFirstAdvancedAndGivesTheOthersLevelCostsBack()
        {
            // Scope g4 was worn by tower 1 and taken off.
            var fresh = StartWithBag();
            var save = Saved(fresh);
            // The seeded map has tower 1 slot 1 empty and g4 kept with tower 0.
            save["EQUIP_MAP_SAVA_DATA"] = new JsonObject
            {
                ["TowerEquipMap"] = new JsonObject { ["1"] = new JsonObject { ["1"] = null } },
                ["EquipTowerMap"] = new JsonObject { ["g4"] = 0 },
            };
            fresh.WriteSave(save);
            var game = new GameSession(fresh.SaveDir);
            // Composite tab list: g6, g2, g1, g3, g4, g5. Picking g1 leaves only Scopes in the list.
            var screen = game.Run("click BagBtn", "click UIBagToggle(Clone)#3", "click ItemBtn#3", "click ItemBtn#2",
                "click CompositeBtn", "show");
            // Two picks are not enough to merge, and all six equips remain.
            Assert.Contains("Label \"材料数量不足\"", screen);
            Assert.Equal(6, Saved(game)["EQUIP_SAVA_DATA"].AsArray().Count);

            game.Run("click ItemBtn#3", "click ItemBtn#4", "click CompositeBtn");
            var equips = Saved(game)["EQUIP_SAVA_DATA"].AsArray();
            // g2, g3 and g4 are consumed and g1 is kept.
            Assert.Equal(new[] { "g1", "g5", "g6" }, equips.Select(e => (string)e["Guid"]).OrderBy(g => g));
            Assert.Equal(102, (int)SavedEquip(game, "g1")["Id"]);
            // Only g2 had been levelled up, so its level-2 cost of 10 comes back: 200 + 10 = 210.
            Assert.Equal(210, SavedCount(game, 1000));

            // The merged g4 is gone from the equip map too, as the next equip saves it.
            game.Run("click UIBagToggle(Clone)#2", "click ItemBtn#1", "click EquipBtn");
            // The stale g4 entry is gone and only the newly worn g1 remains.
            Assert.Equal(new[] { "g1" }, Saved(game)["EQUIP_MAP_SAVA_DATA"]["EquipTowerMap"].AsObject().Select(e => e.Key));
        }

        [Fact]
        public void AnEquipForAnotherTowerTypeIsListedOnlyThereAndCannotBeWornElsewhere()
        {
            var game = StartWithBag(playerLevel: 2);
            var screen = game.Run("click BagBtn", "click UIBagToggle(Clone)#2", "show");
            // Tower 1 lists every equip except Cannon Sight, which makes 5 of 6.
            Assert.Equal(5, ListedEquips(screen));

            // Tower 2 lists Cannon Sight too (last); with its window open the player turns back to tower 1.
            screen = game.Run("click RightBtn", "show");
            Assert.Equal(6, ListedEquips(screen));
            screen = game.Run("click ItemBtn#6", "show");
            Assert.Contains("NameLabel \"Cannon Sight\"", screen);
            screen = game.Run("click LeftBtn", "click EquipBtn", "show");
            // The refused equip leaves tower 1 with no hp from equips and adds no map entry. The
            // ?. operators allow a save that has no map at all.
            Assert.Contains("Label \"装备类型限制\"", screen);
            Assert.Contains("HpLabel \"生命: 0\"", screen);
            Assert.Null(Saved(game)["EQUIP_MAP_SAVA_DATA"]?["EquipTowerMap"]?["g5"]);

            screen = game.Run("click RightBtn", "click ItemBtn#6", "click EquipBtn", "show");
            Assert.Contains("HpLabel \"生命: 50\"", screen);
            // EquipTowerMap now maps g5 to tower 2.
            Assert.Equal(2, (int)Saved(game)["EQUIP_MAP_SAVA_DATA"]["EquipTowerMap"]["g5"]);
        }

        [Fact]
        public void TowersInTheFieldFollowTheirEquipsOnEquipUnequipAndLevelUp()
        {
            var fresh = StartWithBag(playerLevel: 2);
            var save = Saved(fresh);
            // Tower t2, of type 2, is on plot 1, and the Gun t1 is on plot 2.
            save["PLOT_SAVE_DATA"] = new JsonArray(new JsonObject { ["Index"] = 1, ["State"] = 2 },
                new JsonObject { ["Index"] = 2, ["State"] = 2 });
            save["TOWER_SAVE_DATA"] = new JsonArray(new JsonObject { ["Guid"] = "t2", ["Type"] = 2, ["Level"] = 1, ["PlotId"] = 1 },
                new JsonObject { ["Guid"] = "t1", ["Type"] = 1, ["Level"] = 1, ["PlotId"] = 2 });
            fresh.WriteSave(save);
            var game = new GameSession(fresh.SaveDir);

            // The bag's back button (MoreBtn#2) closes it; a tap on the tower's plot shows its totals.
            var screen = game.Run("click BagBtn", "click UIBagToggle(Clone)#2", "click RightBtn", "click ItemBtn#6", "click EquipBtn",
                "click MoreBtn#2", "tap plot_1", "show");
            Assert.Contains("HpLabel \"生命: 150\"", screen);

            screen = game.Run("click MaskBtn", "click BagBtn", "click UIBagToggle(Clone)#2", "click RightBtn", "click ItemBtn#1",
                "click EquipBtn", "click MoreBtn#2", "tap plot_1", "show");
            // The drop from 150 to 100 shows that Cannon Sight's 50 no longer counts for the tower
            // on plot 1.
            Assert.Contains("HpLabel \"生命: 100\"", screen);

            // Gun tower (attack 10) with Scope g2 (level 2, +8); a level up shows at once in the bag and in the field.
            screen = game.Run("click MaskBtn", "click BagBtn", "click UIBagToggle(Clone)#2", "click ItemBtn#2", "click EquipBtn",
                "click ItemBtn#1", "click UpgradeBtn", "click CloseBtn", "show");
            // The bag shows g2 at level 3, which gives +10.
            Assert.Contains("AttackLabel \"攻击: 10\"", screen);
            screen = game.Run("click MoreBtn#2", "tap plot_2", "show");
            // The Gun's 10 plus 10 from g2 makes 20.
            Assert.Contains("AttackLabel \"攻击: 20\"", screen);
        }

        [Fact]
        public void MergeListsOnlySameEquipsTheTopQualityGoesNoFurtherAndAutoTakesTheHighestLevels()
        {
            var game = StartWithBag();
            // Scope+ (first in the list) is the only one of its kind: the list empties; it has no advanced equip.
            var screen = game.Run("click BagBtn", "click UIBagToggle(Clone)#3", "click ItemBtn#1", "click CompositeBtn", "show");
            // Once Scope+ is picked, only equips of its kind stay listed, and since there is no
            // other Scope+, none remain.
            Assert.Equal(0, ListedEquips(screen));
            Assert.Contains("Label \"装备已到最高品质\"", screen);
            Assert.Equal(102, (int)SavedEquip(game, "g6")["Id"]);

            // The carriage returns are removed so that the pattern's \n matches on either kind of
            // line ending.
            screen = game.Run("click AutoBtn", "show").Replace("\r", "");
            var slots = screen.Substring(screen.IndexOf("Equip1Node"), screen.IndexOf("ItemView") - screen.IndexOf("Equip1Node"));
            Assert.Equal(4, slots.Split("UIEquip(Clone)").Length - 1);
            // The first filled slot shows count "2", the level of g2, which is the highest-level
            // Scope.
            Assert.Matches("^Equip1Node\n +UIEquip\\(Clone\\)\n +Bg[^\n]*\n +NameLabel[^\n]*\n +CountLabel \"2\"", slots);
            // Auto only fills the slots and does not merge, so all six equips are still saved.
            Assert.Equal(6, Saved(game)["EQUIP_SAVA_DATA"].AsArray().Count);
        }

        [Fact]
        public void AutoLevelUpStopsWhereTheCoinsRunOut()
        {
            var game = StartWithBag(coins: 15);
            // Scope g1 is third in the equip list; level 2 costs 10 coins, level 3 costs 20.
            game.Run("click BagBtn", "click UIBagToggle(Clone)#2", "click ItemBtn#3", "click AutoUpgradeBtn");
            Assert.Equal(2, (int)SavedEquip(game, "g1")["Level"]);
            // Of the 15 coins, 10 are spent on level 2 and 5 are left, which is not enough for
            // level 3 at 20.
            Assert.Equal(5, SavedCount(game, 1000));

            var screen = game.Run("click AutoUpgradeBtn", "frames 30", "show");
            Assert.Contains("Coin</color> 数量不足", screen);
            Assert.Equal(2, (int)SavedEquip(game, "g1")["Level"]);
            Assert.Equal(5, SavedCount(game, 1000));
        }
    }
}
