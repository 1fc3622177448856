/*
 * Builds a random shop offer. GetRandomShopItemIdList draws CodeConfig.ShopItemCount ids from all
 * configured shop items, pairing each id with its RefreshRate. Each drawn item then gets its own
 * discount from GetDiscount and a price cut by that discount. Discounts are in parts per ten
 * thousand, and 10000 leaves the price at the full cost.
 */
namespace GameScripts.GameFunc
{
#nullable enable
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using cfg;
    using GameData;

    public class ShopFunc
    {
        /// <summary>
        /// 获取商店道具存档数据列表
        /// </summary>
        /// <returns></returns>
        public static List<ShopItemSaveData> GetRandomShopItemSaveDataList()
        {
            // 随机道具
            var shopItemIdList = GetRandomShopItemIdList(CodeConfig.ShopItemCount);
            var shopItemList = new List<ShopItemSaveData>();
            foreach(var shopItemId in shopItemIdList)
            {
                var shopConfig = GameBase.Locator.ConfigManager.GetShopItem(shopItemId);
                // 计算折扣率
                var discount = GetDiscount(shopConfig.Id);
                // Price is floor(CostItem.Count × discount / 10000), so a cost of 199 at 7500
                // gives floor(149.25) = 149; State starts at 0 for every new entry.
                shopItemList.Add(new ShopItemSaveData
                {
                    Id = shopConfig.Id,
                    Discount = discount,
                    Price =
                        (int)Math.Floor(shopConfig.CostItem.Count * (discount / 10000d)), // 折扣后价格取整
                    State = 0
                });
            }
            return shopItemList;
        }

        /// <summary>
        /// 获取折扣率
        /// </summary>
        /// <param name="shopItemId"></param>
        /// <returns></returns>
        public static int GetDiscount(int shopItemId)
        {
            var shopConfig = GameBase.Locator.ConfigManager.GetShopItem(shopItemId);
            var discountRateConfigList = new List<(int, int)>();
            foreach(var discountRateConfig in shopConfig.DiscountRate)
            {
                discountRateConfigList.Add((discountRateConfig.ItemId, discountRateConfig.Count));
            }
            // Each DiscountRate row supplies its ItemId as the candidate discount and its Count as
            // the paired value, and one result is drawn.
            var discountList = CommonFunc.GetRandomValue(discountRateConfigList, 1);
            if(discountList.Count <= 0)
            {
                // No rows or no result falls back to 10000, which leaves the price unchanged.
                return 10000;
            }
            return discountList[0];
        }

        /// <summary>
        /// 获取随机道具id列表
        /// </summary>
        /// <returns></returns>
        public static List<int> GetRandomShopItemIdList(int itemCount)
        {
            var shopItemList = GameBase.Locator.ConfigManager.GetShopItemList();
            var shopItemIdList = new List<(int, int)>();
            foreach(var shopItem in shopItemList)
            {
                shopItemIdList.Add((shopItem.Id, shopItem.RefreshRate));
            }
            return CommonFunc.GetRandomValue(shopItemIdList, itemCount);
        }
    }
}
