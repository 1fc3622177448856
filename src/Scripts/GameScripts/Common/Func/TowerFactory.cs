/*
 * Maps a tower type to a new agent of the matching class and passes the guid to that agent's
 * constructor.
 */
namespace GameScripts.GameFunc
{
    #nullable enable
    using GameAgent;
    using GameScripts.Enum;

    /// <summary>
    /// 塔工厂
    /// </summary>
    public class TowerFactory
    {
        /// <summary>
        /// Each call builds a new agent. Types outside TOWER1 to TOWER6 return null, so callers
        /// must check the result before using it.
        /// </summary>
        public static TowerAgent? CreateTower(TOWER_TYPE type,string towerGuid)
        {
            switch(type)
            {
                case TOWER_TYPE.TOWER1:
                    return new Tower1Agent(towerGuid);
                case TOWER_TYPE.TOWER2:
                    return new Tower2Agent(towerGuid);
                case TOWER_TYPE.TOWER3:
                    return new Tower3Agent(towerGuid);
                case TOWER_TYPE.TOWER4:
                    return new Tower4Agent(towerGuid);
                case TOWER_TYPE.TOWER5:
                    return new Tower5Agent(towerGuid);
                case TOWER_TYPE.TOWER6:
                    return new Tower6Agent(towerGuid);
                // This null also covers any integer cast into the enum that matches no listed
                // case.
                default:
                    return null;
            }
        }
    }
}
