/*
 * Derives core base bonuses from the player's learned core techs, read from
 * Locator.DataManager.CoreTechSaveDataList and resolved through the GetCoreTech config. It sums
 * values per attribute, computes the tower cap and collects one parameter list per skill. It also
 * builds description text and icon sprite names for techs and skills.
 */
using System.Collections.Generic;
using cfg;
using GameBase;
using GameScripts.Enum;
using GameScripts.GameAgent;


namespace GameScripts.GameFunc
{
    public class CoreFunc
    {
        public static string GetCoreTechAttributeDes(int attributeId, int value)
        {
            // The value is in hundredths of a percent, so 1500 displays as +15%.
            return $"{StringConfig.CoreAttributeNameDic[(CORE_ATTRIBUTE_TYPE)attributeId]} +{value/100}%";
        }

        public static Dictionary<int, int> GetCoreTechAttributeDic()
        {
            Dictionary<int, int> dic = new();
            foreach (var coreTechSaveData in Locator.DataManager.CoreTechSaveDataList)
            {
                var techId = coreTechSaveData.TechId;
                var item = Locator.ConfigManager.GetCoreTech(techId).Attribute;
                // Each tech contributes one attribute entry; entries that share an attribute id
                // are summed, starting from 0.
                if (!dic.ContainsKey(item.ItemId))
                {
                    dic[item.ItemId] = 0;
                }
                dic[item.ItemId] += item.Count;
            }
            return dic;
        }

        public static bool IsOverTowerCount()
        {
            // Reaching the cap already counts as over because the check uses >=; with a cap of 7,
            // seven towers returns true.
            return Locator.DataManager.TowerSaveDataList.Count >= GetMaxTowerCount();
        }


        public static int GetMaxTowerCount()
        {
            // The cap is 5 plus every learned tech's TowerCount; two techs granting 1 each give 7.
            int baseCount =5;
            int count = 0;
            foreach (var coreTechSaveData in Locator.DataManager.CoreTechSaveDataList)
            {
                var techId = coreTechSaveData.TechId;
                var item = Locator.ConfigManager.GetCoreTech(techId);
                count += item.TowerCount;
            }
            return baseCount + count;
        }
        public static Dictionary<int, List<int>> GetSkillDic()
        {
            Dictionary<int, List<int>> dic = new();
            var saveData = Locator.DataManager.CoreTechSaveDataList;
            // Sorting by TechId in descending order means that when several techs share a skill,
            // the parameters of the highest TechId are kept. A Skill of 0 or below means the tech
            // has no skill.
            saveData.Sort((a,b)=> { return b.TechId.CompareTo(a.TechId); });
            foreach (var coreTechSaveData in saveData)
            {
                var techId = coreTechSaveData.TechId;
                var item = Locator.ConfigManager.GetCoreTech(techId);
                if(item.Skill > 0 && !dic.ContainsKey(item.Skill))
                {
                    dic.Add(item.Skill,item.SkillParams);
                }

            }
            return dic;
        }
        public static string GetSkillDes(int skillId,List<int> skillParams)
        {
            if(skillId == (int)SKILL_TYPE.RECOVER_HP) { //补血技能
                // Params 0 and 1 are hundredths of a percent and param 2 is in seconds; for
                // example, 3000, 500, 10 reads as below 30%, 5% per second, for 10 seconds.
                return $"大本营血量低于{skillParams[0]/100}%时，每秒回复{skillParams[1]/100}%最大血量，持续{skillParams[2]}秒";
            }
            else if(skillId == (int)SKILL_TYPE.KILL_ALL_MONSTER)
            {
                return $"大本营血量低于{skillParams[0]/100}%时，释放火焰弹，消灭周围所有小怪，boss减少最大血量的{skillParams[1]/100}%并眩晕{skillParams[2]}秒";
            }
            else if(skillId == (int)SKILL_TYPE.IMMUNE_SHIELD) // 免疫技能
            {
                return $"基地血量低于{skillParams[0]/100}%时，开启免疫护盾持续{skillParams[1]}秒";
            }

            // Any other skill id returns fixed placeholder text.
            return "技能描述";
        }

        public static string GetCoreTechSkillIconSpriteName(int skillType)
        {
            switch (skillType)
            {
                case (int)SKILL_TYPE.RECOVER_HP:
                    return $"dby_sjicon_05";
                case (int)SKILL_TYPE.KILL_ALL_MONSTER:
                    return $"dby_sjicon_06";
                case (int)SKILL_TYPE.IMMUNE_SHIELD:
                    return $"dby_sjicon_04";
            }
            // Unlisted skill types fall back to the RECOVER_HP icon name.
            return $"dby_sjicon_05";
        }
        public static string GetCoreTechIconSpriteName(int techId)
        {
            var cfg =Locator.ConfigManager.GetCoreTech(techId);
            // A tech with a skill uses the skill icon; otherwise the icon follows its attribute,
            // with the HP icon as the fallback.
            if (cfg.Skill > 0)
            {
                return GetCoreTechSkillIconSpriteName(cfg.Skill);
            }
            switch (cfg.Attribute.ItemId)
            {
                case (int)CORE_ATTRIBUTE_TYPE.HP:
                    return $"dby_sjicon_01";
                case (int)CORE_ATTRIBUTE_TYPE.DAMAGE_REDUCE:
                    return $"dby_sjicon_02";
            }
            return $"dby_sjicon_01";
        }
    }
}
