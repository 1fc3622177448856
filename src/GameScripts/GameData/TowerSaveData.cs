namespace GameScripts.GameData
{
    public struct TowerSaveData
    {
        /// <summary>
        /// 塔的标识
        /// </summary>
        public string Guid;

        /// <summary>
        /// 塔的类型
        /// </summary>
        public int Type;

        /// <summary>
        /// 塔当前等级
        /// </summary>
        public int Level;

        /// <summary>
        /// 塔挂载的场地ID
        /// </summary>
        public int PlotId;

        public TowerSaveData(string guid, int type, int level, int plotId)
        {
            Guid = guid;
            Type = type;
            Level = level;
            PlotId = plotId;
        }
    }
}
