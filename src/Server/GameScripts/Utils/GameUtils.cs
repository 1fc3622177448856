/*
 * Stateless helpers shared across the game: grid-to-world placement, world-to-canvas conversion,
 * sprite sorting, random monster spawn points, hex colour conversion, Unix time conversion and
 * per-ten-thousand scaling. None of the methods hold state or depend on call order; the camera
 * conversion reads Camera.main on each call.
 */
using UnityEngine;
using GameBase;
using cfg;
using System.Collections.Concurrent;
using System;
using GameScripts.UI;
using GameScripts.UI.UICollection;
using GameScripts.UI.UITreasureBondUpgrade;

namespace GameScripts
{
    public static class GameUtils
    {
        public static void TestDebug()
        {
            Debug.Log("Testify you are right");
        }

        //根据ID返回渲染坐标系位置
        public static Vector3 GetBlockPosition(Vector2 v2)
        {
            return GetBlockPosition(v2.x, v2.y);
        }

        //根据ID返回渲染坐标系位置
        public static Vector3 GetBlockPosition(float x, float y)
        {
            // Grid origin offsets in pixel-like units; the 0.01 factor below turns them into world
            // units.
            var startX = -360d;
            var startY = -440d;
            
            // Multiplies the grid index by CodeConfig.BlockLen, adds the offset and scales by
            // 0.01, e.g. block (0, 0) maps to (-3.6, -4.4, 0).
            return new Vector3((float) (.01 * (x * CodeConfig.BlockLen + startX)), (float) (.01 * (y * CodeConfig.BlockLen + startY)), 0);
        }
        
        //生成唯一code
        public static string GenerateUniqueCode()
        {
            return Guid.NewGuid().ToString();
        }

        // 世界坐标转换为屏幕坐标
        public static Vector3 WorldToScreenPoint(RectTransform canvasRect, Vector3 worldPosition)
        {
            // Reads Camera.main on every call, so it needs a camera tagged as main.
            Camera mainCamera = Camera.main;

            float orthographicSize = mainCamera.orthographicSize;
            
            Vector2 screenPoint = mainCamera.WorldToScreenPoint(worldPosition);

            Vector2 controlPos;
            // 将屏幕坐标转换为Canvas的局部坐标
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                canvasRect,
                screenPoint,
                mainCamera,
                out controlPos
            );

            // Rescales the canvas point by default size over current orthographic size, e.g. a
            // camera zoomed out to twice the default size halves the result.
            return controlPos * (CodeConfig.DefaultCameraSize / orthographicSize);
        }

        // 用于设置precast贴图层级，避免显示错乱，precast中只有一个contorller不能通过编辑器选择层级
        public static void SetSpriteRendererSorting(GameObject go, string sortingLayerName, int sortOrder)
        {
            // Changes every SpriteRenderer directly on the object; child objects are left alone.
            var controllers = go.GetComponents<SpriteRenderer>();
            foreach (var controller in controllers)
            {
                controller.sortingLayerName = sortingLayerName;
                controller.sortingOrder = sortOrder;
            }
        }
        
        // 随机生成怪物出现位置
        public static Vector3 GenerateRandomMonsterPosition()
        {
            // Random.Range with floats includes both ends, so x lies in [-3, 3].
            float x = UnityEngine.Random.Range(-3f, 3f);
            // Spawns at the top or bottom edge with equal odds.
            float y = (UnityEngine.Random.value < 0.5f) ? 5f : -5f;
            float z = 0;
            
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// FFFFFFFF => 255 255 255 255
        /// </summary>
        /// <param name="hex">字符串</param>
        /// <returns>Color</returns>
        public static Color HexToColor(string hex)
        {
            // Accepts input with or without a leading '#'.
            if (hex.StartsWith("#"))
            {
                hex = hex.Substring(1);
            }

            // Needs at least six hex digits; shorter input makes Substring throw, and non-hex
            // pairs make byte.Parse throw.
            byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            byte a = 255; // Default alpha is 255

            // Alpha is read only for exactly eight digits, e.g. "FF000080" gives red at alpha 128;
            // six digits keep alpha at 255.
            if (hex.Length == 8)
            {
                a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
            }
            return new Color32(r, g, b, a);
        }
        
        /// <summary>
        /// 颜色转换为FFFFFFFF 255 255 255 255
        /// </summary>
        /// <param name="color"></param>
        public static string ColorToHex(Color color)
        {
            // Scaling truncates, so 0.5 becomes 127 and is written as "7F".
            int r = (int)(color.r * 255);
            int g = (int)(color.g * 255);
            int b = (int)(color.b * 255);
            int a = (int)(color.a * 255);
            // Always writes alpha, so the output is eight digits, the same layout HexToColor reads
            // back.
            return $"{r:X2}{g:X2}{b:X2}{a:X2}";
        }

        public static long GetUnixTimestamp()
        {
            // DateTime.Now is local time; the overload converts it to UTC before measuring.
            return GetUnixTimestamp(DateTime.Now);
        }
        
        /// <summary>
        /// The cast truncates fractional seconds toward zero.
        /// </summary>
        public static long GetUnixTimestamp(DateTime dateTime)
        {
            // 设置一个 DateTime 对象来代表 Unix 时间戳的起始点
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            // 计算时间差
            TimeSpan timeDifference = dateTime.ToUniversalTime() - unixStart;

            // 转换为秒数并返回
            return (long)timeDifference.TotalSeconds;
        }
        
        // 将 Unix 时间戳转换为 DateTime
        public static DateTime FromUnixTimestamp(long unixTimestamp)
        {
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // The result is converted to local time, so it round-trips with GetUnixTimestamp to
            // the second.
            return unixStart.AddSeconds(unixTimestamp).ToLocalTime();
        }

        public static float GetPermyriad(int value)
        {
            // Divides by 10000, e.g. 2500 becomes 0.25.
            return (float)value / 10000;
        }
    }
}
