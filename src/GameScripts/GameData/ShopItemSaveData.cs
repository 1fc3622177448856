/*
 * Records one shop offer as four integers taken directly from the constructor, with no check on
 * the discount, the price or the range of the state.
 */
namespace GameScripts.GameData
{
    /// <summary>
    /// 购买记录
    /// </summary>
    public struct ShopItemSaveData
    {
        public int Id;       // 购买了哪个物品
        public int Discount; // 折扣
        public int Price;    // 原价
        public int State;    // 购买状态

        /// <param name="state">0未解锁,1未购买,2已经购买</param>
        public ShopItemSaveData(int id, int discount, int price, int state)
        {
            Id = id;
            Discount = discount;
            Price = price;
            State = state;
        }
    }
}
