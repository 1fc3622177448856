/*
 * Five zero-based keys that name common values, starting at EnergyBuyCount.
 */
namespace GameScripts.Enum
{
    public enum COMMON_VALUE_TYPE
    {
        EnergyBuyCount = 0,
        TreasureHuntGuaranteeCount = 1,
        CoreBuildAnimation = 2,
        TreasureHuntCount = 3,
        EndlessBattleCount = 4
    }
}
