/*
 * Holds one process-wide string store shared by static calls: Set logs and overwrites any existing
 * key, and Get logs and returns null for a missing key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameBase
{
    public class Context 
    {
        private static Dictionary<string, string> _context = new();
        
        public static void Set(string key, string value)
        {
            Debug.Log("SetContext " + key + ":" + value);
            _context[key] = value;
        }

        public static string Get(string key)
        {
            // Checking first avoids the KeyNotFoundException that the indexer would throw.
            if (!_context.ContainsKey(key))
            {
                Debug.Log("没有找到上下文参数 " + key);
                return null;
            }
            return _context[key];
        }
    }
}
