/*
 * Declares the general gameplay and UI messages as nested IEventMessage classes inside
 * GameEventDefine. Each class exposes public fields for its payload and a static SendEventMessage
 * that builds a new instance, fills those fields through an object initializer, and passes it to
 * UniEvent.SendMessage. Several messages come in pairs that mark the start and end of a state:
 * deploy enter and exit, triple speed start and end, and core HP danger and recovery. Messages
 * without fields act as pure signals. No class here keeps any state between sends.
 */
using UniFramework.Event;
using System.Collections.Generic;

namespace GameScripts.EventDefines
{
    public class GameEventDefine
    {
        /// <summary>
        /// 点击空白处
        /// </summary>
        public class EmptyClickEvent : IEventMessage
        {
            /// <summary>
            /// A pure signal. Each call passes a new instance that has no fields.
            /// </summary>
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new EmptyClickEvent());
            }
        }

        /// <summary>
        /// 点击格子
        /// </summary>
        public class PlotClickEvent : IEventMessage
        {
            /// <summary>
            /// Index of the clicked plot, copied unchanged from the argument. The build, move and
            /// foundation messages also carry a PlotIndex field.
            /// </summary>
            public int PlotIndex;

            public static void SendEventMessage(int plotIndex)
            {
                UniEvent.SendMessage(new PlotClickEvent()
                {
                    PlotIndex = plotIndex,
                });
            }
        }
        
        /// <summary>
        /// 道具状态发生改变
        /// </summary>
        public class ItemUpdateEvent : IEventMessage
        {
            /// <summary>
            /// Type, ItemId and Count are independent ints, set straight from the three arguments
            /// in the same order. Nothing here limits their ranges or ties Type to a fixed set of
            /// values.
            /// </summary>
            public int Type;
            public int ItemId;
            public int Count;

            public static void SendEventMessage(int type, int itemId, int count)
            {
                UniEvent.SendMessage(new ItemUpdateEvent()
                {
                    Type = type,
                    ItemId = itemId,
                    Count = count
                });
            }
        }
        
        /// <summary>
        /// 建造防御塔
        /// </summary>
        public class BuildTowerEvent : IEventMessage
        {
            /// <summary>
            /// Same field shape as EndlessBuildTowerEvent, but a separate class, so the two build
            /// flows stay apart for listeners.
            /// </summary>
            public int PlotIndex;
            public string TowerGuid;

            public static void SendEventMessage(int plotIndex, string towerGuid)
            {
                UniEvent.SendMessage(new BuildTowerEvent()
                {
                    PlotIndex = plotIndex,
                    TowerGuid = towerGuid
                });
            }
        }
        
        /// <summary>
        /// 请求升级防御塔防止误操作
        /// </summary>
        public class UpgradeTowerEvent : IEventMessage
        {
            /// <summary>
            /// The request and the finished upgrade below carry the same single GUID field. Which
            /// code sends the second after the first is not decided here.
            /// </summary>
            public string TowerGuid;

            public static void SendEventMessage(string towerGuid)
            {
                UniEvent.SendMessage(new UpgradeTowerEvent()
                {
                    TowerGuid = towerGuid,
                });
            }
        }
        
        /// <summary>
        /// 升级防御塔
        /// </summary>
        public class UpgradeTowerEndEvent : IEventMessage
        {
            /// <summary>
            /// Identical in shape to UpgradeTowerEvent. Only the class type tells a completed
            /// upgrade apart from the request.
            /// </summary>
            public string TowerGuid;

            public static void SendEventMessage(string towerGuid)
            {
                UniEvent.SendMessage(new UpgradeTowerEndEvent()
                {
                    TowerGuid = towerGuid,
                });
            }
        }
        
        /// <summary>
        /// 移动防御塔
        /// </summary>
        public class TransTowerEvent : IEventMessage
        {
            /// <summary>
            /// The tower is named by GUID, while its destination is given as a plot index.
            /// </summary>
            public string TowerGuid;
            public int PlotIndex;

            /// <summary>
            /// The argument order is GUID first, then plot, which is the reverse of
            /// BuildTowerEvent.SendEventMessage, so callers must not swap them.
            /// </summary>
            public static void SendEventMessage(string towerGuid, int plotIndex)
            {
                UniEvent.SendMessage(new TransTowerEvent()
                {
                    TowerGuid = towerGuid,
                    PlotIndex = plotIndex,
                });
            }
        }
        
        /// <summary>
        /// 移除防御塔
        /// </summary>
        public class RemoveTowerEvent : IEventMessage
        {
            /// <summary>
            /// Removal is identified by GUID alone, unlike EndlessRemoveTowerEvent, which also
            /// sends a tower type.
            /// </summary>
            public string TowerGuid;

            public static void SendEventMessage(string towerGuid)
            {
                UniEvent.SendMessage(new RemoveTowerEvent()
                {
                    TowerGuid = towerGuid,
                });
            }
        }
        
        /// <summary>
        /// 建造格子
        /// </summary>
        public class BuildFoundationEvent : IEventMessage
        {
            /// <summary>
            /// Plot where a foundation is to be built. The finish message that follows carries no
            /// index.
            /// </summary>
            public int PlotIndex;

            public static void SendEventMessage(int plotIndex)
            {
                UniEvent.SendMessage(new BuildFoundationEvent()
                {
                    PlotIndex = plotIndex,
                });
            }
        }
        
        /// <summary>
        /// 建造格子动画播放完毕
        /// </summary>
        public class BuildFoundationFinishEvent : IEventMessage
        {
            /// <summary>
            /// No payload, so a listener cannot tell from this message which foundation finished
            /// and must track that itself.
            /// </summary>
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new BuildFoundationFinishEvent());
            }
        }
        
        /// <summary>
        /// 建造防御塔动画播放完毕
        /// </summary>
        public class BuildTowerFinishEvent : IEventMessage
        {
            /// <summary>
            /// Like the foundation finish, this carries nothing, so the tower concerned must be
            /// known from earlier messages.
            /// </summary>
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new BuildTowerFinishEvent());
            }
        }
        
        /// <summary>
        /// 销毁防御塔
        /// </summary>
        public class DestroyTowerEvent : IEventMessage
        {
            /// <summary>
            /// Carries only the GUID. It is a different class from RemoveTowerEvent, so destruction
            /// and removal are reported separately.
            /// </summary>
            public string TowerGuid;

            public static void SendEventMessage(string towerGuid)
            {
                UniEvent.SendMessage(new DestroyTowerEvent()
                {
                    TowerGuid = towerGuid,
                });
            }
        }

        /// <summary>
        /// 核心HP危险事件
        /// </summary>
        public class CoreHpDangerousEvent : IEventMessage
        {
            /// <summary>
            /// Pairs with CoreHpRecoverEvent below. Neither holds a value, so any HP threshold that
            /// triggers them lives in the sender.
            /// </summary>
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new CoreHpDangerousEvent());
            }
        }

        /// <summary>
        /// 核心HP恢复事件
        /// </summary>
        public class CoreHpRecoverEvent : IEventMessage
        {
            /// <summary>
            /// Unlike EndlessCoreHpRecoverEvent, this recovery signal carries no HP percentage.
            /// </summary>
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new CoreHpRecoverEvent());
            }
        }

        /// <summary>
        /// 关卡解锁事件
        /// </summary>
        public class StageUnlockEvent : IEventMessage
        {
            /// <summary>
            /// Index of the stage being unlocked, passed through unchanged. Whether counting starts
            /// at zero or one is set by the sender.
            /// </summary>
            public int StageIndex;

            public static void SendEventMessage(int stageIndex)
            {
                UniEvent.SendMessage(new StageUnlockEvent()
                {
                    StageIndex = stageIndex,
                });
            }
        }
        
        /// <summary>
        /// 进入配置上阵界面
        /// </summary>
        public class DeployEnterEvent : IEventMessage
        {
            /// <summary>
            /// The enter and exit signals carry nothing. Pairing them up, and coping with a
            /// repeated enter, is left to listeners.
            /// </summary>
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new DeployEnterEvent());
            }
        }
        
        /// <summary>
        /// 退出配置上阵界面
        /// </summary>
        public class DeployExitEvent : IEventMessage
        {
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new DeployExitEvent());
            }
        }
        
        /// <summary>
        /// 关卡开始事件
        /// </summary>
        public class StageStartEvent : IEventMessage
        {
            /// <summary>
            /// The start carries no data, while the matching end message reports the outcome.
            /// </summary>
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new StageStartEvent());
            }
        }

        /// <summary>
        /// 关卡结束事件
        /// </summary>
        public class StageEndEvent : IEventMessage
        {
            /// <summary>
            /// True for a win, false otherwise. A message built without the helper defaults to
            /// false, which would read as a loss.
            /// </summary>
            public bool IsWin;

            public static void SendEventMessage(bool isWin)
            {
                UniEvent.SendMessage(new StageEndEvent()
                {
                    IsWin = isWin
                });
            }
        }

        /// <summary>
        /// 玩家升级事件
        /// </summary>
        public class PlayerLevelUpEvent : IEventMessage
        {
            /// <summary>
            /// The level value as passed. No comparison with any previous level is made here.
            /// </summary>
            public int Level;

            public static void SendEventMessage(int level)
            {
                UniEvent.SendMessage(new PlayerLevelUpEvent()
                {
                    Level = level,
                });
            }
        }

        /// <summary>
        /// 玩家经验发生更新事件
        /// </summary>
        public class PlayerExpUpdateEvent : IEventMessage
        {
            /// <summary>
            /// The experience value as passed. This code does not say whether it is a total or a
            /// gain, so listeners must follow the sender's convention.
            /// </summary>
            public int Exp;

            public static void SendEventMessage(int exp)
            {
                UniEvent.SendMessage(new PlayerExpUpdateEvent()
                {
                    Exp = exp,
                });
            }
        }

        /// <summary>
        /// 波次奖励节点事件
        /// </summary>
        public class StageRewardPickEvent : IEventMessage
        {
            /// <summary>
            /// A pure signal with no reward data. Receivers look up what was picked elsewhere.
            /// </summary>
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new StageRewardPickEvent());
            }
        }

        /// <summary>
        /// 核心科技解锁
        /// </summary>
        public class CoreTechUnlockEvent : IEventMessage
        {
            /// <summary>
            /// Identifier of the unlocked core tech. Tower tech unlocks use a separate class that
            /// also names the tower type.
            /// </summary>
            public int TechId;

            public static void SendEventMessage(int techId)
            {
                UniEvent.SendMessage(new CoreTechUnlockEvent()
                {
                    TechId = techId
                });
            }
        }

        /// <summary>
        /// 塔科技解锁
        /// </summary>
        public class TowerTechUnlockEvent : IEventMessage
        {
            public int TowerType;
            public int TechId;

            /// <summary>
            /// Parameters arrive as (towerType, techId) while the initializer writes TechId first.
            /// The assignment order has no effect, but callers must pass the type before the id.
            /// </summary>
            public static void SendEventMessage(int towerType, int techId)
            {
                UniEvent.SendMessage(new TowerTechUnlockEvent()
                {
                    TechId = techId,
                    TowerType = towerType
                });
            }
        }

        /// <summary>
        /// 点击装备信息界面装备列表
        /// </summary>
        public class EquipInfoViewEquipClickEvent : IEventMessage
        {
            /// <summary>
            /// GUID of the equip clicked in the list. The update and put-on messages use the same
            /// string GUID form.
            /// </summary>
            public string EquipGuid;

            public static void SendEventMessage(string equipGuid)
            {
                UniEvent.SendMessage(new EquipInfoViewEquipClickEvent()
                {
                    EquipGuid = equipGuid
                });
            }
        }

        /// <summary>
        /// 塔背包界面装备骨架发生改变
        /// </summary>
        public class EquipTowerMapUpdateEvent : IEventMessage
        {
            /// <summary>
            /// Tower type whose equip layout changed, copied unchanged from the argument.
            /// </summary>
            public int TowerType;

            public static void SendEventMessage(int towerType)
            {
                UniEvent.SendMessage(new EquipTowerMapUpdateEvent()
                {
                    TowerType = towerType
                });
            }
        }

        /// <summary>
        /// 装备列表界面装备信息发生改变
        /// </summary>
        public class EquipInfoUpdateEvent : IEventMessage
        {
            /// <summary>
            /// Same single GUID shape as the click message, but a different class, so an info
            /// change is not mistaken for a click.
            /// </summary>
            public string EquipGuid;

            public static void SendEventMessage(string equipGuid)
            {
                UniEvent.SendMessage(new EquipInfoUpdateEvent()
                {
                    EquipGuid = equipGuid
                });
            }
        }

        /// <summary>
        /// 塔背包界面塔信息发生改变
        /// </summary>
        public class TowerInfoUpdateEvent : IEventMessage
        {
            /// <summary>
            /// GUID of the tower whose bag info changed. Tower messages elsewhere in this file use
            /// the same GUID form.
            /// </summary>
            public string TowerGuid;

            public static void SendEventMessage(string towerGuid)
            {
                UniEvent.SendMessage(new TowerInfoUpdateEvent()
                {
                    TowerGuid = towerGuid
                });
            }
        }

        /// <summary>
        /// 装备合成界面选择装备
        /// </summary>
        public class EquipCompositeSelectedEquipEvent : IEventMessage
        {
            /// <summary>
            /// The caller's list is stored by reference, not copied. The selection should not be
            /// changed after sending while a listener still holds it, and an empty or null list is
            /// passed through as is.
            /// </summary>
            public List<string> EquipGuidList;

            public static void SendEventMessage(List<string> equipGuidList)
            {
                UniEvent.SendMessage(new EquipCompositeSelectedEquipEvent()
                {
                    EquipGuidList = equipGuidList
                });
            }
        }

        /// <summary>
        /// 装备合成界面合成装备播放完毕
        /// </summary>
        public class EquipCompositeFinishEvent : IEventMessage
        {
            /// <summary>
            /// No payload. It only marks that the composite sequence has ended.
            /// </summary>
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new EquipCompositeFinishEvent());
            }
        }

        /// <summary>
        /// 装备合成界面装备穿上
        /// </summary>
        public class EquipCompositePutOnEvent : IEventMessage
        {
            /// <summary>
            /// GUID of the equip to put on after compositing. No tower is named, so the target
            /// comes from the listener's own state.
            /// </summary>
            public string EquipGuid;

            public static void SendEventMessage(string equipGuid)
            {
                UniEvent.SendMessage(new EquipCompositePutOnEvent()
                {
                    EquipGuid = equipGuid
                });
            }
        }

        /// <summary>
        /// 每日任务领取奖励
        /// </summary>
        public class DailyTaskRewardPickEvent : IEventMessage
        {
            /// <summary>
            /// The field is named Id while the helper's parameter is taskId. Both hold the same
            /// value.
            /// </summary>
            public int Id;

            public static void SendEventMessage(int taskId)
            {
                UniEvent.SendMessage(new DailyTaskRewardPickEvent()
                {
                    Id = taskId,
                });
            }
        }

        /// <summary>
        /// 每日登陆提示
        /// </summary>
        public class DailyLoginUpdateEvent : IEventMessage
        {
            /// <summary>
            /// The daily login message and the cumulative one below have the same single Id field
            /// but are separate classes, so listeners subscribe to each one on its own.
            /// </summary>
            public int Id;

            public static void SendEventMessage(int id)
            {
                UniEvent.SendMessage(new DailyLoginUpdateEvent()
                {
                    Id = id,
                });
            }
        }

        /// <summary>
        /// 每日累计登陆提示
        /// </summary>
        public class DailyLoginCumulativeUpdateEvent : IEventMessage
        {
            public int Id;

            public static void SendEventMessage(int id)
            {
                UniEvent.SendMessage(new DailyLoginCumulativeUpdateEvent()
                {
                    Id = id,
                });
            }
        }

        /// <summary>
        /// 界面选择防御塔
        /// </summary>
        public class BuildTowerSelectEvent : IEventMessage
        {
            /// <summary>
            /// Tower type picked in the build menu, copied from the argument with no range check.
            /// </summary>
            public int TowerType;

            public static void SendEventMessage(int towerType)
            {
                UniEvent.SendMessage(new BuildTowerSelectEvent()
                {
                    TowerType = towerType,
                });
            }
        }

        /// <summary>
        /// 商店购买
        /// </summary>
        public class ShopItemBuyEvent : IEventMessage
        {
            /// <summary>
            /// Identifier of the bought item. No quantity is part of the message.
            /// </summary>
            public int ItemId;

            public static void SendEventMessage(int itemId)
            {
                UniEvent.SendMessage(new ShopItemBuyEvent()
                {
                    ItemId = itemId,
                });
            }
        }

        /// <summary>
        /// 商店刷新
        /// </summary>
        public class ShopRefreshEvent : IEventMessage
        {
            /// <summary>
            /// A pure signal. The refreshed shop contents are not carried.
            /// </summary>
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new ShopRefreshEvent());
            }
        }

        /// <summary>
        /// 刷新塔升级棋盘index
        /// </summary>
        public class TowerTechUpdateIndexEvent : IEventMessage
        {
            /// <summary>
            /// Board index passed as given. No bounds check against a board size is made here.
            /// </summary>
            public int Index;

            public static void SendEventMessage(int index)
            {
                UniEvent.SendMessage(new TowerTechUpdateIndexEvent()
                {
                    Index = index
                });
            }
        }

        /// <summary>
        /// 关卡Boss提示事件
        /// </summary>
        public class StageBossWarningEvent : IEventMessage
        {
            /// <summary>
            /// The warning carries no data, while StageBossSkillEvent below names the skill.
            /// </summary>
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new StageBossWarningEvent());
            }
        }

        /// <summary>
        /// 关卡Boss技能事件
        /// </summary>
        public class StageBossSkillEvent : IEventMessage
        {
            /// <summary>
            /// Skill name string as passed. A null argument is stored as null, so listeners that
            /// display it must handle that.
            /// </summary>
            public string SkillName;

            public static void SendEventMessage(string skillName)
            {
                UniEvent.SendMessage(new StageBossSkillEvent()
                {
                    SkillName = skillName
                });
            }
        }

        /// <summary>
        /// 塔背包类型更新
        /// </summary>
        public class BagTowerTypeUpdateEvent : IEventMessage
        {
            /// <summary>
            /// The update and click messages for the tower bag share the same TowerType field. Only
            /// the class tells a data change from a user click.
            /// </summary>
            public int TowerType;

            public static void SendEventMessage(int towerType)
            {
                UniEvent.SendMessage(new BagTowerTypeUpdateEvent()
                {
                    TowerType = towerType,
                });
            }
        }

        /// <summary>
        /// 塔背包类型点击
        /// </summary>
        public class BagTowerTypeClickEvent : IEventMessage
        {
            public int TowerType;

            public static void SendEventMessage(int towerType)
            {
                UniEvent.SendMessage(new BagTowerTypeClickEvent()
                {
                    TowerType = towerType,
                });
            }
        }

        /// <summary>
        /// 装备精炼词条锁定
        /// </summary>
        public class EquipRefineEntryLockEvent : IEventMessage
        {
            /// <summary>
            /// Index of the refine entry and its new lock state. Setting IsLock to false means the
            /// entry is being unlocked.
            /// </summary>
            public int Index;
            public bool IsLock;

            public static void SendEventMessage(int index, bool isLock)
            {
                UniEvent.SendMessage(new EquipRefineEntryLockEvent()
                {
                    Index = index,
                    IsLock = isLock,
                });
            }
        }

        /// <summary>
        /// 珍宝羁绊解锁
        /// </summary>
        public class TreasureCollectionUnlockEvent : IEventMessage
        {
            /// <summary>
            /// Id of the collection that became unlocked, passed unchanged.
            /// </summary>
            public int CollectionId;

            public static void SendEventMessage(int collectionId)
            {
                UniEvent.SendMessage(new TreasureCollectionUnlockEvent()
                {
                    CollectionId = collectionId,
                });
            }
        }

        /// <summary>
        /// 珍宝羁绊升级
        /// </summary>
        public class TreasureCollectionUpgradeEvent : IEventMessage
        {
            /// <summary>
            /// The upgrade message names its id BondId, while the unlock uses CollectionId, so
            /// listeners read different fields for the two.
            /// </summary>
            public int BondId;

            public static void SendEventMessage(int bondId)
            {
                UniEvent.SendMessage(new TreasureCollectionUpgradeEvent()
                {
                    BondId = bondId,
                });
            }
        }

        /// <summary>
        /// 珍宝寻宝
        /// </summary>
        public class TreasureHuntEvent : IEventMessage
        {
            public static void SendEventMessage()
            {
                // The empty object initializer sets nothing, so this is the same as sending a
                // plain new instance with no payload.
                UniEvent.SendMessage(new TreasureHuntEvent()
                {
                });
            }
        }

        /// <summary>
        /// 增加广告观看条件
        /// </summary>
        public class AddAdvWatchValueEvent : IEventMessage
        {
            /// <summary>
            /// Id passed unchanged. Which watch condition it advances is decided by the listener.
            /// </summary>
            public int Id;

            public static void SendEventMessage(int id)
            {
                UniEvent.SendMessage(new AddAdvWatchValueEvent()
                {
                    Id = id,
                });
            }
        }

        /// <summary>
        /// 开启3倍速
        /// </summary>
        public class StartTripleSpeedEvent : IEventMessage
        {
            public static void SendEventMessage()
            {
                // Start and end of triple speed are separate signals with no payload. Nothing here
                // prevents two starts in a row, so listeners must allow for that.
                UniEvent.SendMessage(new StartTripleSpeedEvent()
                {
                });
            }
        }
        
        /// <summary>
        /// 结束3倍速
        /// </summary>
        public class EndTripleSpeedEvent : IEventMessage
        {
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new EndTripleSpeedEvent()
                {
                });
            }
        }
    }
}
