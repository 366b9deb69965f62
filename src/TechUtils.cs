/*
 * Tech rules: parsing and serializing the unlocked-tech set, listing the techs still available,
 * pricing, and unlocking one tech or a batch. A buff type picks the effect by range: up to 10 for
 * output value, 100 and 101 for the player, 200s for output time, 300s for feed cost and 400s for
 * training time. Within a range, the hundreds value itself (0, 200, 300, 400) means all monsters
 * and the rest name one monster id. UnlockTech applies one buff at once, while UnlockTechList
 * folds a batch into one accumulated value per key before applying each key. Initialize and
 * ClearTech reset every tech multiplier on all monsters to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public static class TechUtils
{
    public static GameContext gameContext => Contexts.sharedInstance.game;

    #region Initialization

    public static void Initialize()
    {
        // 触发用户科技表单实体的自动初始化。如果这一步成功，会自动调用科技的初始化数据来刷新怪物科技倍增器
        UserUtils.GetTechList();
        
        // 保险措施，多更加一次，确保乘数值是正确的
        MonsterUtils.UpdateFeedCostMultipliersForAll(FeedCostMultiplierType.Tech, 1d);
        // Runs after GetTechList, so these resets land after any multiplier update that the tech
        // list's setup triggers.
        MonsterUtils.UpdateOutputValueMultipliersForAll(OutputValueMultiplierType.Tech, BigNumber.one);
        MonsterUtils.UpdateOutputTimeMultipliersForAll(OutputTimeMultiplierType.Tech, 1d);
    }
    
    #endregion Initialization

    #region Tech List
    
    /// <summary>
    /// Reads "id:flag" entries separated by "|" into targetList after clearing it, keeping only
    /// entries whose flag is "1". Example: "3:1|7:0|9" gives {3}. A null target set returns without
    /// doing anything.
    /// </summary>
    public static void ParseTechListString(string techString, ref SortedSet<int> targetList)
    {
        if (targetList == null)
        {
            return;
        }
        targetList.Clear();
        var techStrings = techString.Split('|');
        foreach (var tech in techStrings)
        {
            var parts = tech.Split(':');
            
            // 拒绝不完整的二元组（其实是三元组，分割得到’科技ID‘和’解锁信息‘）
            // 拒绝没有解锁的科技（COF内的信息）
            if (parts.Length <= 1 || parts[1] != "1")
            {
                continue;
            }

            var id = int.Parse(parts[0]);
            targetList.Add(id);
        }
    }

    /// <summary>
    /// The reverse of ParseTechListString: {3, 7} gives "3:1|7:1", in ascending order because the
    /// set is sorted; a null or empty set gives an empty string.
    /// </summary>
    public static string SerializeTechList(in SortedSet<int> techList)
    {
        StringBuilder sb = new StringBuilder();
        if (techList != null)
        {
            bool isFirstSerializedTech = true;
            foreach (var techId in techList)
            {
                sb.Append($"{(isFirstSerializedTech ? "" : "|")}{techId}:1");
                if (isFirstSerializedTech)
                {
                    isFirstSerializedTech = false;
                }
            }
        }
        return sb.ToString();
    }
    
    #endregion Tech List

    #region Business Logics

    // 获取已完成的科技数量
    public static int GetCompletedTechCount()
    {
        return UserUtils.GetTechList().Count;
    }

    // 获取剩余未完成科技的列表
    public static void GetRemainingTechList(ref List<MoneyTechConfig> list)
    {
        // Appends to list without clearing it, keeping config order. A tech qualifies when it is
        // not yet unlocked and either has no target monster or its target monster is unlocked.
        SortedSet<int> techList = UserUtils.GetTechList();
        List<MoneyTechConfig> configList = MoneyTechConfig.Manager.ConfigList;
        var count = configList.Count;
        for (int i = 0; i < count; i++)
        {
            MoneyTechConfig config = configList[i];
            var targetMonsterId = GetTechTargetMonsterId(config);
            if (targetMonsterId <= 0  || targetMonsterId > 0 && MonsterUtils.IsUnlocked(MonsterUtils.GetMonster(targetMonsterId)))
            {
                if (!techList.Contains(config.id))
                {
                    list.Add(config);
                }
            }
        }
    }

    public static BigNumber GetTechPrice(MoneyTechConfig tech)
    {
        // Without a history unlock, the full config cost is returned.
        BigNumber price = tech.Cost;
        if (UserUtils.IsTechUnlockedInHistory(tech.id))
        {
            // 3.5.0 新增
            // 对历史解锁过的科技要进行价格优惠，优惠为直接0.1%
            price *= GameConst.TECH_REUNLOCK_DISCOUNT;
        }
        return price;
    }

    /// <summary>
    /// 获取科技节点的绑定怪物ID，如果无绑定为0
    /// 此方法与ClassConfig的GetStoryLineForTechUnlock逻辑保持一致
    /// </summary>
    public static int GetTechTargetMonsterId(MoneyTechConfig tech)
    {
        // Only buff types 1 to 10, 201 to 210, 301 to 310 and 401 to 410 bind a monster, found as
        // the value mod 100 (for example 305 gives 5). The all-monster types 0, 200, 300 and 400
        // and types such as 100 return 0.
        var ret = 0;
        int buffType = tech.buff_type;
        
        // 密度科技
        // 倍增科技
        // 成本优惠科技
        // 时间优惠科技
        if ((buffType > 0 && buffType <= 10) ||
            (buffType > 200 && buffType <= 210) ||
            (buffType > 300 && buffType <= 310) ||
            (buffType > 400 && buffType <= 410))
        {
            ret = buffType % 100;
        }
        
        return ret;
    }
    
    #endregion Business Logics
    
    #region Tech Unlocking
    
    public static void UnlockTech(MoneyTechConfig techConfig)
    {
        if (techConfig == null)
        {
            return;
        }

        // Money is checked and taken only after the null check, and an already unlocked tech
        // returns before SubMoney, so it is never charged twice.
        var price = GetTechPrice(techConfig);
        if (!UserUtils.IsMoneyEnough(price))
        {
            return;
        }

        if (UserUtils.IsTechUnlocked(techConfig.id))
        {
            return;
        }
            
        UserUtils.SubMoney(price);
        UserUtils.AddNewUnlockedTech(techConfig.id);
        // Passing true makes a feed-cost buff apply 1 minus the buff value, matching the per-tech
        // factor that UnlockTechList accumulates.
        ApplyTechBuff(techConfig.buff_type, techConfig.buff_value, true);
    }

    // 应用科技的效果所用的数值
    private static void ApplyTechBuff(int buffType, object buffValueObj, bool needFixFeedCostMultiplier = false)
    {
        // 第二个数值在购买科技时才会有，用于购买时对喂养倍增乘数数据的修正，需要保证购买时应用正确
        double buffValue = 1d;
        BigNumber buffValueNumber;
        // A BigNumber value is used as is, leaving buffValue at 1. Any other value is converted to
        // a double and also wrapped as a BigNumber for the output branches.
        if (buffValueObj is BigNumber)
        {
            buffValueNumber = (BigNumber)buffValueObj;
        }
        else
        {
            buffValue = Convert.ToDouble(buffValueObj);
            buffValueNumber = new BigNumber(buffValue);
        }
        if (buffType <= 10)
        {
            // 产出数值
            if (buffType == 0)
            {
                // Type 0 multiplies output value on every monster; types 1 to 10 target the
                // monster with that id.
                foreach (GameEntity monsterEntity in MonsterUtils.monsterGroup)
                {
                    MonsterUtils.AddOutputValueMultiplier(monsterEntity, OutputValueMultiplierType.Tech, buffValueNumber);
                }
            }
            else
            {
                MonsterUtils.AddOutputValueMultiplier(MonsterUtils.GetMonster(buffType), OutputValueMultiplierType.Tech, buffValueNumber);
            }
        }
        else if (buffType == 100)
        {
            // 蛋的产出速度
            UserUtils.AddSoulRate(buffValue);
        }
        else if (buffType == 101)
        {
            //敲蛋获得白色蛋增加%
        }
        else if (buffType >= 200 && buffType <= 210)
        {
            // 对怪物时间的增幅（不支持其他增幅）
            //给间隔时间加乘
        }
        else if (buffType >= 300 && buffType <= 310)
        {
            // When needFixFeedCostMultiplier is false, as in UnlockTechList, the value is already
            // an accumulated product of (1 - v) factors and is used as the divisor directly.
            double wholeMultiplierDivisor = buffValue;
            if (needFixFeedCostMultiplier)
            {
                // 在购买时需要修正这里的计算，保证值是正确（因为这里的数据会被保存到存档中做数据计算的用途）
                wholeMultiplierDivisor = 1 - buffValue;
            }
            
            // 怪物喂养价格加除
            if (buffType == 300)
            {
                foreach (GameEntity monsterEntity in MonsterUtils.monsterGroup)
                {
                    MonsterUtils.AddFeedCostTechMultiplier(monsterEntity, FeedCostMultiplierType.Tech, wholeMultiplierDivisor);
                }
            }
            else
            {
                // Mod 300 turns 301 to 310 into monster ids 1 to 10.
                MonsterUtils.AddFeedCostTechMultiplier(MonsterUtils.GetMonster(buffType % 300), FeedCostMultiplierType.Tech, wholeMultiplierDivisor);
            }
        }
        else if (buffType >= 400 && buffType <= 410)
        {
            // 怪物训练时间加乘
        }
    }

    public static void UnlockTechList(List<int> techIdList, bool isInit = false)
    {
        var configList = new List<MoneyTechConfig>();
        foreach (int id in techIdList)
        {
            // Ids are resolved to configs in the given order, which decides payment order in the
            // overload below.
            configList.Add(MoneyTechConfig.Get(id));
        }

        UnlockTechList(configList, isInit);
    }

    public static void UnlockTechList(List<MoneyTechConfig> techList, bool isInit = false)
    {
        int unlockNumber = 0;
        // One entry per buff key, seeded with a neutral start value: BigNumber 1 for output keys 1
        // to 10, 0 for the additive keys 100, 101 and 201 to 210, and 1 for the multiplicative 301
        // to 310 and 401 to 410. Type 0, 200, 300 and 400 techs are spread over their ten keys
        // instead of getting their own.
        Dictionary<int, object> disposableBuffDic = new Dictionary<int, object>();
        for (int i = 1; i <= 10; i++)
        {
            disposableBuffDic[i] = new BigNumber(1);
        }
            
        disposableBuffDic[100] = 0;
        disposableBuffDic[101] = 0;
        for (int i = 201; i <= 210; i++)
        {
            disposableBuffDic[i] = 0;
        }
            
        for (int i = 301; i <= 310; i++)
        {
            disposableBuffDic[i] = 1;
        }
            
        for (int i = 401; i <= 410; i++)
        {
            disposableBuffDic[i] = 1;
        }

        for (int index = 0; index < techList.Count; index++)
        {
            MoneyTechConfig cfg = techList[index];
            // Techs that are already unlocked are skipped without cost.
            if (!UserUtils.IsTechUnlocked(cfg.id))
            {
                // With isInit true, no price is checked or taken; that path rebuilds buffs for
                // techs that were already paid for.
                if (!isInit)
                {
                    var price = GetTechPrice(cfg);
                    if (!UserUtils.IsMoneyEnough(price))
                    {
                        // The batch stops at the first tech the player cannot afford, so later,
                        // cheaper techs in the list are not tried.
                        break;
                    }

                    UserUtils.SubMoney(price);
                }
                unlockNumber += 1;
                UserUtils.AddNewUnlockedTech(cfg.id);

                int buffType = cfg.buff_type;
                double buffValue = cfg.buff_value;
                if (buffType <= 10)
                {
                    if (buffType == 0)
                    {
                        // 产出金钱
                        for (int i = 1; i <= 10; i++)
                        {
                            // Output buffs multiply. Two techs of 2 each on monster 3 leave key 3
                            // at 4, and a type 0 tech multiplies all ten keys.
                            BigNumber value = (BigNumber)disposableBuffDic[i] * new BigNumber(buffValue) ;
                            disposableBuffDic[i] = value;
                        }
                    }
                    else
                    {
                        BigNumber value = (BigNumber)disposableBuffDic[buffType] * new BigNumber(buffValue);
                        disposableBuffDic[buffType] = value;
                    }
                }
                else if (buffType == 100 || buffType == 101)
                {
                    //生成白色蛋
                    var value = Convert.ToDouble(disposableBuffDic[buffType]);
                    // Soul and egg buffs add. Values 0.1 and 0.2 leave key 100 at 0.3.
                    disposableBuffDic[buffType] = value + buffValue;
                }
                else if (buffType >= 200 && buffType <= 210)
                {
                    //给间隔时间加乘
                    //存在总产出时间减少的科技
                    if (buffType == 200)
                    {
                        for (int i = 201; i <= 210; i++)
                        {
                            var value = Convert.ToDouble(disposableBuffDic[i]);
                            disposableBuffDic[i] = value + buffValue;
                        }
                    }
                    else
                    {
                        disposableBuffDic[buffType] = Convert.ToDouble(disposableBuffDic[buffType]) + buffValue;
                    }
                        
                }
                else if (buffType >= 300 && buffType <= 310)
                {
                    //怪物加价加除
                    if (buffType == 300)
                    {
                        for (int i = 301; i <= 310; i++)
                        {
                            // Feed cost factors multiply as (1 - v). Reductions of 0.1 and 0.2 on
                            // key 305 give 0.9 × 0.8 = 0.72, which ApplyTechBuff then uses as the
                            // divisor.
                            var value = Convert.ToDouble(disposableBuffDic[i]) * (1-buffValue);
                            disposableBuffDic[i] = value;
                        }
                    }
                    else
                    {
                        var value = Convert.ToDouble(disposableBuffDic[buffType]) * (1-buffValue);
                        disposableBuffDic[buffType] = value;
                    }
                }
                else if (buffType >= 400 && buffType <= 410)
                {
                    //给训练时间加乘
                    //存在总产出时间减少的科技 存在百分比减少的，也存在乘法乘
                    if (buffType == 400)
                    {
                        for (int i = 401; i <= 410; i++)
                        {
                            // Training time buffs multiply the raw value, not (1 - v).
                            var value = Convert.ToDouble(disposableBuffDic[i]) * buffValue;
                            disposableBuffDic[i] = value;
                        }
                    }
                    else
                    {
                        var value = Convert.ToDouble(disposableBuffDic[buffType]) * buffValue;
                        disposableBuffDic[buffType] = value;
                    }
                }
            }
        }

        //然后循环统一加
        foreach (KeyValuePair<int, object> kvp in disposableBuffDic)
        {
            // Every seeded key is passed to ApplyTechBuff once, including keys no tech changed,
            // which still carry their start values.
            ApplyTechBuff(kvp.Key, kvp.Value);
        }
    }

    #endregion Tech Unlocking
    
    #region Tech Reset

    public static void ClearTech()
    {
        SortedSet<int> techList;
        // An existing set is cleared in place, so other references to the same set see it emptied.
        if (UserUtils.userEntity.hasTech)
        {
            techList = UserUtils.userEntity.tech.techIdList;
            techList.Clear();
        }
        else
        {
            techList = new SortedSet<int>();
        }
        
        // 保险措施，多更加一次，确保乘数值是正确的
        MonsterUtils.UpdateFeedCostMultipliersForAll(FeedCostMultiplierType.Tech, 1d);
        MonsterUtils.UpdateOutputValueMultipliersForAll(OutputValueMultiplierType.Tech, BigNumber.one);
        MonsterUtils.UpdateOutputTimeMultipliersForAll(OutputTimeMultiplierType.Tech, 1d);

        // ReplaceTech runs after the multiplier reset, so any listener reacting to the tech change
        // sees multipliers already back at 1.
        UserUtils.userEntity.ReplaceTech(techList);
    }
    
    #endregion Tech Reset
}
