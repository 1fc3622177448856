/*
 * Tracks whether one stage is complete, along with three reward-claim flags. The constructor takes
 * only the index and starts completion and all three flags at 0.
 */
namespace GameScripts.GameData
{
    public struct StageSaveData
    {
        public int StageIndex;
        public int State; // 1已完成

        // 是否领取过关奖励
        public int RewardState1;
        public int RewardState2;
        public int RewardState3;
        public StageSaveData(int stageIndex)
        {
            StageIndex = stageIndex;
            State = 0;
            RewardState1 = 0;
            RewardState2 = 0;
            RewardState3 = 0;
        }
    }

}
