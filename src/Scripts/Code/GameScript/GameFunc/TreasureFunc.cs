/*
 * Picks a treasure reward id at random from config, weighted by each reward's Rate and optionally
 * limited to one library, and holds a flag helper for the collection reward.
 */
using System;
using System.Collections.Generic;
using cfg;
using UnityEngine; 

namespace GameScripts.GameFunc
{
    public class TreasureFunc
    {
        /// <summary>
        /// A null libraryId keeps every reward. It throws InvalidOperationException when the config
        /// list is null or empty, or when no reward matches the library.
        /// </summary>
        public static int GetRandomTreasureId(int? libraryId = null)
        {
            var rewardDataList = GameBase.Locator.ConfigManager.GetTreasureRewardList();
            
            if (rewardDataList == null || rewardDataList.Count == 0)
            {
                throw new InvalidOperationException("Treasure reward list is empty or null.");
            }

            var filteredList = new List<TreasureReward>();
            foreach (var reward in rewardDataList)
            {
                if (!libraryId.HasValue || reward.LibraryId == libraryId.Value)
                {
                    filteredList.Add(reward);
                }
            }

            if (filteredList.Count == 0)
            {
                throw new InvalidOperationException($"No rewards found for libraryId {libraryId}.");
            }

            // Calculate total weight
            int totalWeight = 0;
            foreach (var reward in filteredList)
            {
                totalWeight += reward.Rate;
            }

            // Generate a random number between 0 and totalWeight - 1
            int randomValue = CommonFunc.SharedRandom.Next(0, totalWeight);

            // Find the treasure ID based on random value
            int cumulativeWeight = 0;
            foreach (var reward in filteredList)
            {
                cumulativeWeight += reward.Rate;
                // Because the test is strict, a reward with Rate 0 never raises the running sum
                // past the draw, so it is never chosen.
                if (randomValue < cumulativeWeight)
                {
                    return reward.Id;
                }
            }

            // Fallback
            return filteredList[0].Id;
        }

        /// <summary>
        /// 是否能领取图鉴集齐奖励 当集齐所有图鉴时 需要手动领取 不是自动领取 所以设置为0
        /// </summary>
        /// <param name="id"></param>
        /// <returns>true 激活 否则不激活</returns>
        public static int GetIsEnableTreasureCollectionActive(int id)
        {
            return 0;
        }
    }
}
