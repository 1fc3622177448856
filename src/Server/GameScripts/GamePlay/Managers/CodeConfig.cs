/*
 * Holds fixed gameplay tuning constants and lookup tables, all static, so nothing here needs an
 * instance. The slot table maps 28 slot ids to grid cells; rows 5 and 6 list only columns 2, 3, 6
 * and 7, so the middle columns of those rows have no slot. The tower table pairs each of three
 * tower types with a bullet type, and the monster table marks ids whose facing is flipped on
 * spawn, with every listed value true. These dictionaries are public static fields, so an edit
 * through any reference changes what every reader sees.
 */
using System.Collections.Generic;
using cfg;
using GameScripts.Enum;
using UnityEngine;

namespace GameScripts
{
    public class CodeConfig
    {
        public const int BlockLen = 80;
        
        public const float BuildInterval = 2.0f;
        public const float BuildRobotMoveSpeed = 1.0f;
        public const float BuildRobotRotateTime = 0.3f;

        public const float KnockBackFactor = 0.1f;

        public const int MaxBuildCount = 5;
        public const float DefaultCameraSize = 7.2f;

        public const int ShopItemCount = 6;
        
        //伤害叠加属性加成最大次数
        public const int EquipEntryAttackIncreaseByTimesMax = 10;
        
        //购买蓝图消耗的图纸id
        public const int BuildMaterialItemId = 1006;
        
        //激光塔攻击预备时间
        public const float LaserTowerPreTime = 0.1f;
        
        //怪物护盾减速系数
        public const float MonsterShieldSlowRate = 0.66f;
        
        //怪物护盾伤害
        public const float MonsterShieldQuickRate = 1f;
        
        //地图中的坑位
        public static Dictionary<int, UnityEngine.Vector2Int> PlotPositions = new Dictionary<int, Vector2Int>()
        {
            {1, new Vector2Int(3,3)},
            {2, new Vector2Int(4,3)},
            {3, new Vector2Int(5,3)},
            {4, new Vector2Int(6,3)},
            {5, new Vector2Int(2,4)},
            {6, new Vector2Int(3,4)},
            {7, new Vector2Int(4,4)},
            {8, new Vector2Int(5,4)},
            {9, new Vector2Int(6,4)},
            {10, new Vector2Int(7,4)},
            {11, new Vector2Int(2,5)},
            {12, new Vector2Int(3,5)},
            {13, new Vector2Int(6,5)},
            {14, new Vector2Int(7,5)},
            {15, new Vector2Int(2,6)},
            {16, new Vector2Int(3,6)},
            {17, new Vector2Int(6,6)},
            {18, new Vector2Int(7,6)},
            {19, new Vector2Int(2,7)},
            {20, new Vector2Int(3,7)},
            {21, new Vector2Int(4,7)},
            {22, new Vector2Int(5,7)},
            {23, new Vector2Int(6,7)},
            {24, new Vector2Int(7,7)},
            {25, new Vector2Int(3,8)},
            {26, new Vector2Int(4,8)},
            {27, new Vector2Int(5,8)},
            {28, new Vector2Int(6,8)},
        };

        //塔类型和子弹类型对照
        public static Dictionary<TOWER_TYPE, BULLET_TYPE> BulletTypeDic = new Dictionary<TOWER_TYPE, BULLET_TYPE>()
        {
            {TOWER_TYPE.TOWER1, BULLET_TYPE.BULLET1},
            {TOWER_TYPE.TOWER2, BULLET_TYPE.BULLET2},
            {TOWER_TYPE.TOWER3, BULLET_TYPE.BULLET3},  
        };
        
        //根据怪物id判断是否每次生成需要翻转左右朝向的怪，key为怪物id，value为是否反转
        public static Dictionary<int, bool> MonsterFlipIdDic = new Dictionary<int, bool>()
        {
            {12, true},
            {13, true},
            {16, true},
            {101, true},
            {102, true},
            {103, true},
            {104, true},
            {105, true},
            {106, true},
        };
        
        /// <summary>
        /// Checks run from the highest threshold down, so each value lands in the first band it
        /// meets: 1.0 or more gives ThreeStar, 0.75 or 0.5 gives TwoStar, 0.3 gives OneStar, and 0
        /// or any negative value gives Unfinished.
        /// </summary>
        public static STAGE_STATE GetStageState(float coreHpPercent)
        {
            if (coreHpPercent >= 1)
            {
                return STAGE_STATE.ThreeStar;
            }
            else if (coreHpPercent >= 0.5f)
            {
                return STAGE_STATE.TwoStar;
            }
            else if (coreHpPercent > 0)
            {
                return STAGE_STATE.OneStar;
            }
            else
            {
                // The strict comparison above keeps exactly 0 out of OneStar, so a core at zero
                // health counts as unfinished.
                return STAGE_STATE.Unfinished;
            }
        }
    }
}
