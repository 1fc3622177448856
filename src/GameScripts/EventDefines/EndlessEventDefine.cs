/*
 * Defines the endless-mode messages as nested IEventMessage types inside EndlessEventDefine. Each
 * one has a static SendEventMessage that creates a new instance, fills its public fields from the
 * arguments through an object initializer, and passes it to UniEvent.SendMessage. Receivers read
 * those public fields. The outer class holds no state and only serves as a naming scope, so two
 * messages with the same field shape are still different classes.
 */
using UniFramework.Event;
using System.Collections.Generic;

namespace GameScripts.EventDefines
{
    public class EndlessEventDefine
    {
        /// <summary>
        /// 无尽关卡请求开始事件
        /// </summary>
        public class EndlessStageStartEvent : IEventMessage
        {
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new EndlessStageStartEvent());
            }
        }

        /// <summary>
        /// 无尽关卡请求结束事件
        /// </summary>
        public class EndlessStageEndEvent : IEventMessage
        {
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new EndlessStageEndEvent());
            }
        }

        /// <summary>
        /// 无尽选择目标事件
        /// </summary>
        public class EndlessEntrySelectEvent : IEventMessage
        {
            /// <summary>
            /// Set only from the entryId argument, with no range check here. A message built
            /// without the helper leaves it at the int default of 0.
            /// </summary>
            public int EntryId;

            public static void SendEventMessage(int entryId)
            {
                UniEvent.SendMessage(new EndlessEntrySelectEvent()
                {
                    EntryId = entryId
                });
            }
        }

        /// <summary>
        /// 无尽刷新目标事件
        /// </summary>
        public class EndlessEntryRefreshEvent : IEventMessage
        {
            /// <summary>
            /// Holds the caller's list object itself, not a copy. A null argument is stored as
            /// null, and the element type is plain object, so receivers must cast each entry.
            /// </summary>
            public List<object> Data;

            public static void SendEventMessage(List<object> data)
            {
                // Because the reference is shared, editing the list after sending changes what any
                // receiver still holding this message sees.
                UniEvent.SendMessage(new EndlessEntryRefreshEvent()
                {
                    Data = data
                });
            }
        }

        /// <summary>
        /// 无尽停止刷新英雄位置事件
        /// </summary>
        public class EndlessEntryStopEvent : IEventMessage
        {
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new EndlessEntryStopEvent());
            }
        }

        /// <summary>
        /// 无尽继续刷新英雄位置
        /// </summary>
        public class EndlessEntryResumeEvent : IEventMessage
        {
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new EndlessEntryResumeEvent());
            }
        }

        /// <summary>
        /// 无尽建造防御塔事件
        /// </summary>
        public class EndlessBuildTowerEvent : IEventMessage
        {
            /// <summary>
            /// The plot index and tower GUID travel together so a receiver can tie the new tower to
            /// its slot. Neither value is checked here.
            /// </summary>
            public int PlotIndex;
            public string TowerGuid;

            public static void SendEventMessage(int plotIndex, string towerGuid)
            {
                UniEvent.SendMessage(new EndlessBuildTowerEvent()
                {
                    PlotIndex = plotIndex, 
                    TowerGuid = towerGuid
                });
            }
        }

        /// <summary>
        /// 无尽移除防御塔
        /// </summary>
        public class EndlessRemoveTowerEvent : IEventMessage
        {
            /// <summary>
            /// Unlike the build message, removal carries a tower type next to the GUID instead of a
            /// plot index.
            /// </summary>
            public int TowerType;
            public string TowerGuid;

            public static void SendEventMessage(int towerType, string towerGuid)
            {
                UniEvent.SendMessage(new EndlessRemoveTowerEvent()
                {
                    TowerType = towerType,
                    TowerGuid = towerGuid
                });
            }
        }

        /// <summary>
        /// 无尽防御塔升级事件
        /// </summary>
        public class EndlessTowerUpgradeEvent : IEventMessage
        {
            /// <summary>
            /// The upgrade, effect and attribute messages below share this single-int shape but are
            /// separate classes, so each keeps its own meaning for listeners.
            /// </summary>
            public int TowerType;

            public static void SendEventMessage(int towerType)
            {
                UniEvent.SendMessage(new EndlessTowerUpgradeEvent()
                {
                    TowerType = towerType
                });
            }
        }

        /// <summary>
        /// 无尽防御塔BUFF更新事件
        /// </summary>
        public class EndlessTowerEffectUpdateEvent : IEventMessage
        {
            /// <summary>
            /// Same payload as the upgrade message. Only the class separates an effect change from
            /// an upgrade.
            /// </summary>
            public int TowerType;

            public static void SendEventMessage(int towerType)
            {
                UniEvent.SendMessage(new EndlessTowerEffectUpdateEvent()
                {
                    TowerType = towerType
                });
            }
        }

        /// <summary>
        /// 无尽防御塔属性更新事件
        /// </summary>
        public class EndlessTowerAttributeUpdateEvent : IEventMessage
        {
            /// <summary>
            /// Third message with one TowerType field, kept apart from the two above by its class.
            /// </summary>
            public int TowerType;

            public static void SendEventMessage(int towerType)
            {
                UniEvent.SendMessage(new EndlessTowerAttributeUpdateEvent()
                {
                    TowerType = towerType
                });
            }
        }

        /// <summary>
        /// 无尽核心HP更新事件
        /// </summary>
        public class EndlessCoreHpRecoverEvent : IEventMessage
        {
            /// <summary>
            /// Stored exactly as passed, with no clamping, so the sender decides the scale and any
            /// bounds of this value.
            /// </summary>
            public float HpPercent;

            public static void SendEventMessage(float hpPercent)
            {
                UniEvent.SendMessage(new EndlessCoreHpRecoverEvent()
                {
                    HpPercent = hpPercent,
                });
            }
        }

        /// <summary>
        /// 无尽刷新概率
        /// </summary>
        public class EndlessInfoLabelUpdateEvent : IEventMessage
        {
            /// <summary>
            /// Carries no payload, so it only signals that the shown information should be
            /// refreshed.
            /// </summary>
            public static void SendEventMessage()
            {
                UniEvent.SendMessage(new EndlessInfoLabelUpdateEvent());
            }
        }
    }
}
