namespace GameScripts.GameAgent
{
 

    /// <summary>
    /// 技能类型
    /// </summary>
    enum SKILL_TYPE
    {
        /// <summary>
        /// 回复基地血量
        /// </summary>
        RECOVER_HP = 1,

        /// <summary>
        /// 秒杀怪物
        /// </summary>
        KILL_ALL_MONSTER = 2,

        /// <summary>
        /// 免疫护盾
        /// </summary>
        IMMUNE_SHIELD = 3,
    }
}
