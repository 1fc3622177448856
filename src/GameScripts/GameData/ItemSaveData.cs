/*
 * Pairs an item id with its count as a plain saved value.
 */
namespace GameScripts.GameData
{
    public struct ItemSaveData
    {
        public int Id;
        public int Count;
        public ItemSaveData(int id, int count)
        {
            Id = id;
            Count = count;
        }
    }
}
