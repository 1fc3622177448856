/*
 * Shared helpers for UI text and visuals, weighted random draws and feature unlock checks. Quality
 * values map to icon background names and colors, and attribute values format into readable bonus
 * text. GetRandomItems and GetRandomValue both draw without replacement from weighted lists using
 * SharedRandom. Unlock checks compare the player's level with the FuncOpen config and post a
 * notice through NoticeManager when a feature is still locked.
 */
using System.Collections.Generic;
using cfg;
using GameBase;
using GameScripts.Enum;
using UI;
using UnityEngine;
using Random = System.Random;

namespace GameScripts.GameFunc
{
    public class CommonFunc
    {
        // 全部随机共用一个生成器，同一时刻的多次随机互不相同
        public static readonly Random SharedRandom = new Random();

        public static string GetIconBg(int quality)
        {
            // Quality is clamped into the COLOR_BLUE to COLOR_Orang range before formatting; a
            // clamped value of 3 gives wupin_icon_03.
            if (quality < (int)ITEM_QUALITY.COLOR_BLUE)
            {
                quality = (int)ITEM_QUALITY.COLOR_BLUE;
            }
            if (quality > (int)ITEM_QUALITY.COLOR_Orang)
            {
                quality = (int)ITEM_QUALITY.COLOR_Orang;
            }
            return string.Format("wupin_icon_0{0}", quality);
        }

        public static Color GetQualityColor(int quality)
        {
            switch ((ITEM_QUALITY)quality)
            {
                case ITEM_QUALITY.COLOR_WHITE:
                case ITEM_QUALITY.COLOR_BLUE:
                    return new Color(44f/255f,106f/255f,101f/255f);
                case ITEM_QUALITY.COLOR_PURPLE:
                    return new Color(44f/255f,64f/255f,106f/255f);
                case ITEM_QUALITY.COLOR_GOLDEN:
                    return new Color(78f/255f,44f/255f,106f/255f);
                case ITEM_QUALITY.COLOR_PINK:
                    return new Color(106f/255f,73f/255f,44f/255f);
                case ITEM_QUALITY.COLOR_RED:
                    return new Color(117f/255f,33f/255f,48f/255f);
                case ITEM_QUALITY.COLOR_Orang:
                    return new Color(208f / 255f, 145 / 255f, 0);
                default:
                    return Color.white;
            }
        }

        public static string GetAttributeDes(ATTRIBUTE_TYPE attributeId,int count)
        {
            switch (attributeId)
            {
                case ATTRIBUTE_TYPE.HP_PERCENT:
                case ATTRIBUTE_TYPE.ATTACK_PERCENT:
                case ATTRIBUTE_TYPE.SPEED_PERCENT:
                case ATTRIBUTE_TYPE.DAMAGE_INCREASE:
                case ATTRIBUTE_TYPE.DAMAGE_DECREASE:
                case ATTRIBUTE_TYPE.DAMAGE_REDUCE:
                    // Percentage attributes are stored in hundredths of a percent. Integer
                    // division drops the remainder, so 1550 shows as +15%.
                    return $"{StringConfig.AttributeNameDic[attributeId]}+{count/100}%";
                default:
                    return $"{StringConfig.AttributeNameDic[attributeId]}+{count}";
            }
        }

        public static void PopRewardView(List<TypeItemValue> rewardList)
        {
            // The reward list is passed as the single element of the window's argument list.
            Locator.UIManager.OpenWindow(WINDOWSIGN.COMMON_REWARD,
                new List<object>() { rewardList });
        }


        /// <summary>
        /// A weighted draw without replacement: each pick subtracts the chosen entry's rate from
        /// the total and marks its index, so an item appears at most once. Once every entry is used
        /// the total is 0, Next(0, 0) returns 0 and nothing matches, so the result can hold fewer
        /// than itemCount items.
        /// </summary>
        public static List<TypeItemValue> GetRandomItems(List<TypeItemValueRate> itemList, int itemCount)
        {
            List<TypeItemValue> ret = new();
            int rateCount = 0;
            foreach (var item in itemList)
            {
                rateCount += item.Rate;
            }
            HashSet<int> isUsedIndex = new();
            for(int i = 0;i<itemCount;i++)
            {
                // num falls in [0, remaining total). Walking the unused entries and adding up
                // their rates finds the one whose band contains it; with rates 2 and 3, num 1
                // picks the first entry and num 4 picks the second.
                int num = SharedRandom.Next(0, rateCount);
                int count = 0;
                for(int j = 0;j < itemList.Count; j++)
                {
                    if (isUsedIndex.Contains(j)) continue;
                    var item = itemList[j];
                    count += item.Rate;
                    if(num < count)
                    {
                        ret.Add(new TypeItemValue(item.Type, item.ItemId, item.Count));
                        isUsedIndex.Add(j);
                        rateCount -= item.Rate;
                        break;
                    }
                }
            }
            return ret;
        }

        public static bool GetIsFuncOpen(int funcId)
        {
            // Id 0 means there is no unlock requirement, and the config lookup is skipped.
            if(funcId == 0)
            {
                return true;
            }
            var cfg = Locator.ConfigManager.GetFuncOpen(funcId);
            return Locator.DataManager.Level >= cfg.PlayerLevel;

        }

        public static bool CheckFuncOpen(int funcId)
        {
            bool ret = GetIsFuncOpen(funcId);
            if (!ret)
            {
                var cfg = Locator.ConfigManager.GetFuncOpen(funcId);
                // 提示x级开启
                Locator.NoticeManager.OnNotice($"该功能玩家{cfg.PlayerLevel}级开启");
            }
            return ret;
        }

        public static bool CheckFuncOpen(List<int> funcIdList)
        {
            // For a group of feature ids this succeeds as soon as any one is open; otherwise it
            // tracks the lowest required level among the locked ones for the notice.
            int minPlayerLevel = int.MaxValue;
            bool ret = false;
            foreach(var funcId in funcIdList)
            {
                if(GetIsFuncOpen(funcId))
                {
                    ret = true;break;
                }
                var cfg = Locator.ConfigManager.GetFuncOpen(funcId);
                if (cfg.PlayerLevel < minPlayerLevel)
                {
                    minPlayerLevel = cfg.PlayerLevel;
                }
            }
            // An empty list leaves the minimum at int.MaxValue, so the method returns false
            // without posting a notice.
            if(!ret && minPlayerLevel != int.MaxValue)
            {
                Locator.NoticeManager.OnNotice($"该功能玩家{minPlayerLevel}级开启");
            }
            return ret;
        }

        public static List<int> GetRandomValue(List<(int key, int weight)> dataList, int count)
        {
            // Works on a copy of dataList, so the caller's list is untouched while drawn entries
            // are removed.
            List<(int, int)> candidateList = new(dataList);
            List<int> ret = new();
            int total = 0;
            foreach (var data in candidateList)
            {
                total += data.Item2;
            }
            for (int i = 0; i < count; i++)
            {
                // Uses the same banded lookup as GetRandomItems, but the chosen tuple is removed
                // from the copy. With weights 1 and 3 the total is 4: num 2 passes the first band
                // (sum 1) and lands in the second (sum 4), which returns its key and leaves a
                // total of 1. When the candidates run out, Next(0, 0) returns 0 and nothing is
                // added, so the result can be shorter than count.
                int num = SharedRandom.Next(0, total);
                int weightSum = 0;
                for(int j = 0;j < candidateList.Count; j++)
                {
                    var data = candidateList[j];
                    weightSum += data.Item2;
                    if(num < weightSum)
                    {
                        ret.Add(data.Item1);
                        total -= data.Item2;
                        candidateList.RemoveAt(j);
                        break;
                    }
                }
            }

            return ret;
        }
    }
}
