/*
 * Loads every configuration table through one caller-supplied loader, then links rows across
 * tables in a second pass. The loader maps a lowercase key such as "game_tbitem" to a parsed JSON
 * node, and each table type builds its rows from that node. Once every table is built, the
 * constructor calls ResolveRef, which hands this object to each table so nested beans can look up
 * rows in any other table. The properties are get-only and assigned only in the constructor, so
 * the set of tables is fixed for the object's life.
 */
namespace cfg
{
/// <summary>
/// An instance exists only after loading and linking both finish. If the loader or any row
/// constructor throws, the exception escapes the constructor and no Tables is returned.
/// </summary>
public class Tables
{
    public cfg.Battle.TBMonster TBMonster {get; }
    public cfg.Battle.TBTower TBTower {get; }
    public cfg.Battle.TBStage TBStage {get; }
    public cfg.Battle.TBWave TBWave {get; }
    public cfg.Game.TBItem TBItem {get; }
    public cfg.Battle.TBFoundation TBFoundation {get; }
    public cfg.Game.TBPlayerLevel TBPlayerLevel {get; }
    public cfg.Game.TBMonsterData TBMonsterData {get; }
    public cfg.Game.TBCoreTech TBCoreTech {get; }
    public cfg.Game.TBTowerTech TBTowerTech {get; }
    public cfg.Game.TBEquip TBEquip {get; }
    public cfg.Game.TBEquipLevel TBEquipLevel {get; }
    public cfg.Game.TBGlobal TBGlobal {get; }
    public cfg.Game.TBDailyTask TBDailyTask {get; }
    public cfg.Game.TBAchievement TBAchievement {get; }
    public cfg.Game.TBDailyLogin TBDailyLogin {get; }
    public cfg.Game.TBDailyLoginCumulative TBDailyLoginCumulative {get; }
    public cfg.Game.TBGallery TBGallery {get; }
    public cfg.Game.TBTreasureBase TBTreasureBase {get; }
    public cfg.Game.TBTreasureReward TBTreasureReward {get; }
    public cfg.Game.TBTreasureCollection TBTreasureCollection {get; }
    public cfg.Game.TBTreasureBond TBTreasureBond {get; }
    public cfg.Game.TBPackage TBPackage {get; }
    public cfg.Game.TBFuncOpen TBFuncOpen {get; }
    public cfg.Game.TBShop TBShop {get; }
    public cfg.Game.TBEquipEntry TBEquipEntry {get; }
    public cfg.Game.TBMonsterSkill TBMonsterSkill {get; }
    public cfg.Game.TBEquipRefine TBEquipRefine {get; }
    public cfg.Game.TBEndlessBase TBEndlessBase {get; }
    public cfg.Game.TBEndlessWave TBEndlessWave {get; }
    public cfg.Game.TBEndlessEntryLib TBEndlessEntryLib {get; }
    public cfg.Game.TBEndlessEntry TBEndlessEntry {get; }
    public cfg.Game.TBAdvEntry TBAdvEntry {get; }
    public cfg.Game.TBGift TBGift {get; }

    /// <summary>
    /// The loader is called once per table with a key in the form namespace plus underscore plus
    /// lowercase type name; for cfg.Game.TBTowerTech that is "game_tbtowertech". Tables load in the
    /// listed order, so the first bad table stops construction there.
    /// </summary>
    public Tables(System.Func<string, SimpleJSON.JSONNode> loader)
    {
        TBMonster = new cfg.Battle.TBMonster(loader("battle_tbmonster"));
        TBTower = new cfg.Battle.TBTower(loader("battle_tbtower"));
        // Construction order does not have to follow dependencies between tables, because no table
        // receives this object until ResolveRef runs.
        TBStage = new cfg.Battle.TBStage(loader("battle_tbstage"));
        TBWave = new cfg.Battle.TBWave(loader("battle_tbwave"));
        TBItem = new cfg.Game.TBItem(loader("game_tbitem"));
        TBFoundation = new cfg.Battle.TBFoundation(loader("battle_tbfoundation"));
        TBPlayerLevel = new cfg.Game.TBPlayerLevel(loader("game_tbplayerlevel"));
        TBMonsterData = new cfg.Game.TBMonsterData(loader("game_tbmonsterdata"));
        TBCoreTech = new cfg.Game.TBCoreTech(loader("game_tbcoretech"));
        TBTowerTech = new cfg.Game.TBTowerTech(loader("game_tbtowertech"));
        TBEquip = new cfg.Game.TBEquip(loader("game_tbequip"));
        TBEquipLevel = new cfg.Game.TBEquipLevel(loader("game_tbequiplevel"));
        TBGlobal = new cfg.Game.TBGlobal(loader("game_tbglobal"));
        TBDailyTask = new cfg.Game.TBDailyTask(loader("game_tbdailytask"));
        TBAchievement = new cfg.Game.TBAchievement(loader("game_tbachievement"));
        TBDailyLogin = new cfg.Game.TBDailyLogin(loader("game_tbdailylogin"));
        TBDailyLoginCumulative = new cfg.Game.TBDailyLoginCumulative(loader("game_tbdailylogincumulative"));
        TBGallery = new cfg.Game.TBGallery(loader("game_tbgallery"));
        TBTreasureBase = new cfg.Game.TBTreasureBase(loader("game_tbtreasurebase"));
        TBTreasureReward = new cfg.Game.TBTreasureReward(loader("game_tbtreasurereward"));
        TBTreasureCollection = new cfg.Game.TBTreasureCollection(loader("game_tbtreasurecollection"));
        TBTreasureBond = new cfg.Game.TBTreasureBond(loader("game_tbtreasurebond"));
        TBPackage = new cfg.Game.TBPackage(loader("game_tbpackage"));
        TBFuncOpen = new cfg.Game.TBFuncOpen(loader("game_tbfuncopen"));
        TBShop = new cfg.Game.TBShop(loader("game_tbshop"));
        TBEquipEntry = new cfg.Game.TBEquipEntry(loader("game_tbequipentry"));
        TBMonsterSkill = new cfg.Game.TBMonsterSkill(loader("game_tbmonsterskill"));
        TBEquipRefine = new cfg.Game.TBEquipRefine(loader("game_tbequiprefine"));
        TBEndlessBase = new cfg.Game.TBEndlessBase(loader("game_tbendlessbase"));
        TBEndlessWave = new cfg.Game.TBEndlessWave(loader("game_tbendlesswave"));
        TBEndlessEntryLib = new cfg.Game.TBEndlessEntryLib(loader("game_tbendlessentrylib"));
        TBEndlessEntry = new cfg.Game.TBEndlessEntry(loader("game_tbendlessentry"));
        TBAdvEntry = new cfg.Game.TBAdvEntry(loader("game_tbadventry"));
        TBGift = new cfg.Game.TBGift(loader("game_tbgift"));
        // Must stay after the last assignment. Called earlier, it would pass an object whose later
        // properties are still null.
        ResolveRef();
    }
    
    /// <summary>
    /// Private and called only from the constructor, so the linking pass runs once per instance.
    /// Each table receives this object with all of its properties already assigned.
    /// </summary>
    private void ResolveRef()
    {
        TBMonster.ResolveRef(this);
        TBTower.ResolveRef(this);
        TBStage.ResolveRef(this);
        TBWave.ResolveRef(this);
        TBItem.ResolveRef(this);
        TBFoundation.ResolveRef(this);
        TBPlayerLevel.ResolveRef(this);
        TBMonsterData.ResolveRef(this);
        TBCoreTech.ResolveRef(this);
        TBTowerTech.ResolveRef(this);
        TBEquip.ResolveRef(this);
        TBEquipLevel.ResolveRef(this);
        TBGlobal.ResolveRef(this);
        TBDailyTask.ResolveRef(this);
        TBAchievement.ResolveRef(this);
        TBDailyLogin.ResolveRef(this);
        TBDailyLoginCumulative.ResolveRef(this);
        TBGallery.ResolveRef(this);
        TBTreasureBase.ResolveRef(this);
        TBTreasureReward.ResolveRef(this);
        TBTreasureCollection.ResolveRef(this);
        TBTreasureBond.ResolveRef(this);
        TBPackage.ResolveRef(this);
        TBFuncOpen.ResolveRef(this);
        TBShop.ResolveRef(this);
        TBEquipEntry.ResolveRef(this);
        TBMonsterSkill.ResolveRef(this);
        TBEquipRefine.ResolveRef(this);
        TBEndlessBase.ResolveRef(this);
        TBEndlessWave.ResolveRef(this);
        TBEndlessEntryLib.ResolveRef(this);
        TBEndlessEntry.ResolveRef(this);
        TBAdvEntry.ResolveRef(this);
        TBGift.ResolveRef(this);
    }
}

}
