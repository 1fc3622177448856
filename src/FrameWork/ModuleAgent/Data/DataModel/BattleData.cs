namespace GameScripts.DataModel
{
    /// <summary>
    /// 战斗数据
    /// </summary>
    public class BattleData
    {
        /// <summary>
        /// 关卡id
        /// </summary>
        int _stageId;

        /// <summary>
        /// 当前波次
        /// </summary>
        int _waveIndex;

        /// <summary>
        /// 总波数
        /// </summary>
        int _waveMax;

        /// <summary>
        /// 是否首领关卡
        /// </summary>
        bool _isBoss;

        /// <summary>
        /// 基地血量
        /// </summary>
        int _coreHp=100;
    }
}
