/*
 * Maps a bullet type to a new bullet agent and passes along the guid of the tower that fires it.
 */
using GameScripts.Enum;
using GameScripts.GameAgent;

namespace GameScripts.GameFunc
{
    public class BulletFactory
    {
        public static BulletAgent CreateBullet(BULLET_TYPE type,string towerGuid)
        {
            switch (type)
            {
                case BULLET_TYPE.BULLET1:
                    return new Bullet1Agent(towerGuid);
                case BULLET_TYPE.BULLET2:
                    return new Bullet2Agent(towerGuid);
                case BULLET_TYPE.BULLET3:
                    return new Bullet3Agent(towerGuid);
                // Any unlisted type yields null, so callers must check the result before using it.
                default:
                    return null;
            }
        }
    }
}
