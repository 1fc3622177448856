/*
 * Turns a saved equipment record into its attribute list. The constructor sums the equip's base
 * attributes by attribute id. It adds the grow attributes of every level from 2 to the current
 * level, looked up by equip type, and sorts the totals by id into AttributeList. It then walks the
 * saved entries: an attack-percent entry raises the ATTACK value and an attack-speed entry appends
 * an ATTACK_SPEED pair. The entry pass reads AttributeList, so it must run after InitAttributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cfg;
using GameScripts.Enum;
using GameScripts.GameData;
using UnityEngine;
using ItemValue = cfg.ItemValue;

namespace GameScripts.DataModel
{
    public class EquipData
    {
        private EquipSaveData _saveData;
        
        private Dictionary<int, int> _attributeDic;
        
        public string Guid => _saveData.Guid;
        public int Id => _saveData.Id;
        public int Level => _saveData.Level;
        public Dictionary<int, EquipEntrySaveData> DicEquipEntry => _saveData.DicEquipEntry;
        public List<KeyValuePair<int, int>> AttributeList { get;private set; }

        public EquipData(EquipSaveData saveData)
        {
            _saveData = saveData;
            InitAttributes();
            ProcessEquipEntry();
        }

        void InitAttributes()
        {
            Equip equip = GameBase.Locator.ConfigManager.GetEquip(_saveData.Id);
            int type = equip.Type;
            int level = _saveData.Level;
            _attributeDic = new Dictionary<int, int>();
            // 规则1 ， 基础属性全加上一遍
            foreach (ItemValue itemValue in equip.BaseAttribute)
            {
                // Repeated ids accumulate, so two base rows for the same attribute add together.
                if (_attributeDic.ContainsKey(itemValue.ItemId))
                {
                    _attributeDic[itemValue.ItemId]+= itemValue.Count;
                }
                else
                {
                    _attributeDic[itemValue.ItemId] = itemValue.Count;
                }
            }
            // 规则2 ， 从2级开始 所有成长属性全加上一遍
            for (int nLevel = 2; nLevel<=level; nLevel++)
            {
                // Level 1 adds no growth; level 3 adds the rows for levels 2 and 3.
                EquipLevel equipLevel = GameBase.Locator.ConfigManager.GetEquipLevel(type, nLevel);
                foreach (ItemValue itemValue in equipLevel.GrowAttribute)
                {
                    if (_attributeDic.ContainsKey(itemValue.ItemId))
                    {
                        _attributeDic[itemValue.ItemId] += itemValue.Count;
                    }
                    else
                    {
                        _attributeDic[itemValue.ItemId] = itemValue.Count;
                    }
                }
            }
            AttributeList = _attributeDic.ToList();
            AttributeList.Sort((a, b) => a.Key.CompareTo(b.Key)); // 属性 1-19
        }
       
        void ProcessEquipEntry()
        {
            if (DicEquipEntry == null) return;
            foreach (var kvp in DicEquipEntry)
            {
                // Entries that EquipFunc rejects for this equip id and entry key add nothing.
                if (!GameFunc.EquipFunc.GetEntryIsValid(Id, kvp.Key)) continue;

                EquipEntry equipEntry = GameBase.Locator.ConfigManager.GetEquipEntry(kvp.Value.EntryId);
                if (equipEntry.Type == (int)EQUIP_ENTRY_TYPE.AttackPercent)
                {
                    // 攻击力加成%类型
                    int index  = -1;
                    for (int i = 0; i < AttributeList.Count; i++)
                    {
                        if (AttributeList[i].Key==(int)ATTRIBUTE_TYPE.ATTACK)
                        {
                            index = i;
                            break;
                        }
                    }
                    // Without an ATTACK attribute the percent entry is skipped.
                    if (index==-1) continue;
                    var item = AttributeList[index];
                    // UsedParams[0] is in ten-thousandths and the bonus is rounded up: ATTACK 105
                    // with 1500 gives 105 + ceil(15.75) = 121. Several such entries compound on
                    // the updated value.
                    int val = item.Value + Mathf.CeilToInt(item.Value * (kvp.Value.UsedParams[0] / 10000f));
                    AttributeList[index] = new KeyValuePair<int, int>(item.Key, val);
                }

                // The pair is appended after sorting, so it sits at the end and can sit beside
                // another ATTACK_SPEED pair from the base or grow attributes.
                if (equipEntry.Type == (int)EQUIP_ENTRY_TYPE.AttackSpeedPercent)
                {
                    // 攻速增加类型
                    AttributeList.Add(new KeyValuePair<int, int>((int)ATTRIBUTE_TYPE.ATTACK_SPEED,kvp.Value.UsedParams[0]));
                }
            }
        }
        
    }
}
