namespace GameScripts.Enum
{
    //商店商品状态
    public enum SHOP_ITEM_STATE
    {
        /// <summary>
        /// 已售出
        /// </summary>
        SOLD = 1
    }
}
