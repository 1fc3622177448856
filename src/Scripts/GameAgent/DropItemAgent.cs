/*
 * A dropped item that shows the icon configured for its type and id. It shrinks to 0.3 scale, and
 * after a one-shot timer of 3 it plays a collect animation. The animation gets Dispose as its
 * callback, so the agent disposes itself when the animation finishes.
 */
using GameBase;
using GameScripts.GameActor;
using UnityEngine;
using UnityEngine.Events;

namespace GameScripts.GameAgent
{
    public class DropItemAgent : BaseAgent
    {
        private int _dropType;
        private int _dropItemId;

        public DropItemAgent(int dropType, int dropItemId)
        {
            _dropType = dropType;
            _dropItemId = dropItemId;
        }

        protected override void Inited()
        {
            var actor = this.Actor as DropItemActor;
            //显示资源图片
            var itemConfig = GameBase.Locator.ConfigManager.GetItem(_dropType, _dropItemId);
            // The icon name comes from the config entry for this drop's type and id.
            var resName = itemConfig.Icon;
            
            actor.Scale = new Vector3(0.3f, 0.3f, 0.3f);
            actor.SetSpriteName(resName);

            GameBase.Locator.TimerManager.CreateOnceTimer(3, () =>
            {
                
                //收集动画
                actor.StartCollectAnimation(this.Dispose);
            });

        }

        protected override BaseActor GetActor()
        {
            return new DropItemActor();
        }
    }
}
