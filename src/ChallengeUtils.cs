/*
 * Tracks challenge progress in one shared context component. For each monster id, including 0 for
 * entire challenges, it stores the index of the last finished challenge. For each buff type, it
 * stores a multiplier built from the buff values of finished challenges and reached breakthrough
 * levels. Weight and breakthrough changes flow into UpdateMonsterChallengeInfo, which recomputes
 * that monster and the entire challenge, adjusts the multipliers in place, writes the counters
 * back and raises CHALLENGE_COMPLETE. Initialize must run first, because most readers index the
 * maps directly. The rate getters look multipliers up by monster id, by 0 for global, and by id
 * plus 400 for output time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belsaro;

public static class ChallengeUtils
{
    /// <summary>
    /// Both properties re-read the shared context on each access, so they always follow the entity
    /// that currently holds the challenge info.
    /// </summary>
    public static GameContext gameContext => Contexts.sharedInstance.game;
    public static GameEntity challengeInfoEntity => gameContext.challengeInfoEntity;
    
    /// <summary>
    /// These yield null until the challenge info entity exists, which Initialize creates.
    /// </summary>
    private static ChallengeInfoComponent challengeInfo => challengeInfoEntity?.challengeInfo;
    private static Dictionary<int, int> lastFinishedMap => challengeInfo?.lastFinishedMap;
    private static Dictionary<int, BigNumber> rateMap => challengeInfo?.rateMap;
    
    private static Dictionary<int, int> lastBreakthroughLevelMap => challengeInfo?.lastBreakthroughLevelMap;
    private static Dictionary<int, BigNumber> breakthroughRateMap => challengeInfo?.breakthroughRateMap;

    public static void  Initialize()
    {
        if (challengeInfoEntity == null)
        {
            // Creates the component with four empty maps and all three counters at zero. The
            // argument order matches ReplaceChallengeInfo below: last-finished map, rate map, last
            // breakthrough level map, breakthrough rate map, then the normal, entire and
            // breakthrough counts.
            gameContext.SetChallengeInfo(new Dictionary<int, int>(), new Dictionary<int, BigNumber>(), 
                new Dictionary<int, int>(), new Dictionary<int, BigNumber>(), 0, 0, 0);
        }
        
        // Replays every monster so the stored indices and multipliers catch up with current
        // weights and levels. Monsters that are already in sync yield no change and raise no
        // event.
        foreach (var monster in MonsterUtils.monsterGroup)
        {
            UpdateMonsterChallengeInfo(monster);
        }
    }

    //怪物重量产生变化
    public static void OnMonsterWeightChange(int monsterId)
    {
        OnMonsterWeightChange(MonsterUtils.GetMonster(monsterId));
    }
    
    //怪物重量产生变化
    public static void OnMonsterWeightChange(GameEntity monsterEntity)
    {
        UpdateMonsterChallengeInfo(monsterEntity); 
    }

    /// <summary>
    /// Recomputes one monster and the entire challenge. Only when some count moved does it write
    /// the counters back and notify listeners.
    /// </summary>
    private static void UpdateMonsterChallengeInfo(GameEntity monsterEntity)
    {
        if (monsterEntity == null)
            return;

        int monsterId = monsterEntity.monster.id;
        int monsterWeight = monsterEntity.weight.value;
        int monsterBreakthroughLevel = MonsterUtils.GetBreakthroughLevel(monsterEntity);
        
        // The entire challenge uses id 0, level 0 and the weight of the monster from
        // GetThinnestMonster, so it is rechecked whenever any monster changes.
        int thinnestWeight = MonsterUtils.GetThinnestMonster().weight.value;

        int finishedCount;
        int newEntireChallengeFinishedCount;
        List<ChallengeConfig> newCompletedChallenges;
        List<ChallengeConfig> newEntireCompletedChallenges;

        finishedCount = _updateChallengeRateMap(monsterId, monsterWeight, monsterBreakthroughLevel, out newCompletedChallenges);
        newEntireChallengeFinishedCount = _updateChallengeRateMap(0, thinnestWeight, 0, out newEntireCompletedChallenges);

        int breakthroughFinishedCount = _updateBreakthroughRateMap(monsterId);
        
        // Counts are negative when progress is lost, so the counters can go down. The event still
        // fires then, carrying only newly completed configs, possibly none.
        if (finishedCount != 0 || newEntireChallengeFinishedCount != 0 || breakthroughFinishedCount != 0)
        {
            challengeInfo.normalChallengeFinishedCount += finishedCount;
            challengeInfo.entireChallengeFinishedCount += newEntireChallengeFinishedCount;
            challengeInfo.breakthroughFinishedCount += breakthroughFinishedCount;
            
            // The maps were already changed in place. Replacing the component with the same maps
            // and the new counters pushes the update through the entity.
            challengeInfoEntity.ReplaceChallengeInfo(lastFinishedMap, rateMap, 
                lastBreakthroughLevelMap, breakthroughRateMap, 
                challengeInfo.normalChallengeFinishedCount, challengeInfo.entireChallengeFinishedCount, challengeInfo.breakthroughFinishedCount);
            
            // Listeners receive this monster's newly completed challenges followed by the newly
            // completed entire challenges.
            Singleton<ClientEventManager>.Instance.Update("CHALLENGE_COMPLETE", newCompletedChallenges.Concat(newEntireCompletedChallenges));
        }
    }

    /// <summary>
    /// Returns how many challenges became finished (positive) or unfinished (negative). rateMap is
    /// kept equal to the product of the finished challenges' buff values: entering challenges
    /// multiply their buff_value into their buff type's rate, and leaving ones divide it back out.
    /// </summary>
    private static int _updateChallengeRateMap(int monsterId, int monsterWeight, int monsterBreakthroughLevel, out List<ChallengeConfig> newCompletedChallenges)
    {
        newCompletedChallenges = new List<ChallengeConfig>();
        
        int currentIdx = _calcLastFinishedChallengeCfgIdx(monsterId, monsterWeight, monsterBreakthroughLevel);
        int lastIdx = GetMonsterLastFinishedChallengeIdx(monsterId);
        // Any negative stored value is treated as nothing finished.
        lastIdx = lastIdx >= 0 ? lastIdx : -1;

        // Example: last index 1 and new index 3 give +2, applying entries 2 and 3. Last 3 and new
        // 0 give -3, removing entries 1 to 3.
        int changedNum = currentIdx - lastIdx;

        if (changedNum == 0)
            return changedNum;

        // The new index is saved before the multipliers are adjusted.
        lastFinishedMap[monsterId] = currentIdx;
        
        var challengeList = ChallengeConfig.Manager.GetConfigArrayByMonsterId(monsterId);

        //除数
        if (changedNum < 0)
        {
            for (int i = currentIdx + 1; i <= lastIdx; i++)
            {
                BigNumber rate = BigNumber.one;
                ChallengeConfig config = challengeList[i];
                if (rateMap.ContainsKey(config.buff_type))
                {
                    rate = rateMap[config.buff_type];
                }
            
                rate /= config.buff_value;
                rateMap[config.buff_type] = rate;
            }
        }
        //乘数
        else if (changedNum > 0)
        {
            for (int i = lastIdx + 1; i <= currentIdx; i++)
            {
                BigNumber rate = BigNumber.one;
                ChallengeConfig config = challengeList[i];
                if (rateMap.ContainsKey(config.buff_type))
                {
                    rate = rateMap[config.buff_type];
                }
            
                rate *= config.buff_value;
                rateMap[config.buff_type] = rate;

                // Only gains are reported; challenges that drop out are not listed.
                newCompletedChallenges.Add(config);
            }
        }
        
        return changedNum;
    }

    /// <summary>
    /// Returns -1 when nothing is finished, and also before the map exists.
    /// </summary>
    public static int GetMonsterLastFinishedChallengeIdx(int monsterId)
    {
        if (lastFinishedMap != null && lastFinishedMap.ContainsKey(monsterId))
            return lastFinishedMap[monsterId];

        return -1;
    }

    public static ChallengeConfig GetMonsterLastFinishedChallenge(int monsterId)
    {
        var configList = ChallengeConfigManager.getInstance().GetConfigArrayByMonsterId(monsterId);

        if (configList == null)
            return null;

        int lastFinishedIdx = GetMonsterLastFinishedChallengeIdx(monsterId);

        if (lastFinishedIdx < 0 || lastFinishedIdx >= configList.Count)
            return null;

        return configList[lastFinishedIdx];
    }

    public static ChallengeConfig GetMonsterNextChallenge(int monsterId)
    {
        var configList = ChallengeConfigManager.getInstance().GetConfigArrayByMonsterId(monsterId);

        if (configList == null)
            return null;

        // With nothing finished the stored -1 makes this 0, the first challenge. An index past the
        // last entry gives null.
        int nextIdx = GetMonsterLastFinishedChallengeIdx(monsterId) + 1;

        if (nextIdx < 0 || nextIdx >= configList.Count)
            return null;

        return configList[nextIdx];
    }

    public static void GetMonsterFinishedAndNextChallenge(int monsterId, out ChallengeConfig justFinished, out ChallengeConfig next)
    {
        int lastFinishedIdx = GetMonsterLastFinishedChallengeIdx(monsterId);
        var configList = ChallengeConfigManager.getInstance().GetConfigArrayByMonsterId(monsterId);

        // The config list must be non-null and non-empty, since these branches index it directly.
        // With 5 configs, index -1 gives (null, first), 4 or more gives (last, null), and 2 gives
        // (third, fourth).
        if (lastFinishedIdx < 0)
        {
            justFinished = null;
            next = configList[0];
        }
        else if (lastFinishedIdx >= configList.Count - 1)
        {
            justFinished = configList[configList.Count - 1];
            next = null;
        }
        else
        {
            justFinished = configList[lastFinishedIdx];
            next = configList[lastFinishedIdx + 1];
        }
    }

    /// <summary>
    /// Sums the three running counters kept by UpdateMonsterChallengeInfo rather than recounting
    /// from the stored indices.
    /// </summary>
    public static int GetFinishedChallengesCount()
    {
        return challengeInfo.normalChallengeFinishedCount + challengeInfo.entireChallengeFinishedCount +
               challengeInfo.breakthroughFinishedCount;
    }

    private static int _calcFinishedChallengeCount()
    {
        int finishedCount = 0;
        // The bound is inclusive and starts at 0, so entire challenges under id 0 are counted
        // along with every id up to MONSTER_COUNT.
        for (int i = 0; i <= GameConst.MONSTER_COUNT; i++)
        {
            var finishedIdsList = GetMonsterFinishedChallengeIdList(i);

            finishedCount += finishedIdsList.Count;
        }

        return finishedCount;
    }

    public static List<int> GetMonsterFinishedChallengeIdList(int monsterId)
    {
        var configList = ChallengeConfigManager.getInstance().GetConfigArrayByMonsterId(monsterId);
        List<int> ret = new List<int>();

        if (configList == null)
            return ret;

        int lastFinishedIdx = GetMonsterLastFinishedChallengeIdx(monsterId);

        // Finished challenges always form a prefix, so ids from entry 0 through the last finished
        // index are returned in config order.
        for (int i = 0; i <= lastFinishedIdx; i++)
        {
            ret.Add(configList[i].id);
        }

        return ret;
    }

    /// <summary>
    /// Walks the challenges in list order and stops at the first one not met, so finishing is
    /// always a prefix. The result is the last index reached, or -1 when the list is missing or the
    /// first entry fails.
    /// </summary>
    private static int _calcLastFinishedChallengeCfgIdx(int monsterId, int monsterWeight, int monsterBreakthroughLevel = 0)
    {
        List<ChallengeConfig> challengeConfigList = ChallengeConfigManager.Instance.GetConfigArrayByMonsterId(monsterId);
        
        if (challengeConfigList == null)
            return -1;

        int lastFinishedIdx = -1;
        for (int i = 0; i < challengeConfigList.Count; i++)
        {
            // A challenge is met when its weight is at most the monster's weight and, for ids
            // above 0, its level is at most one above the breakthrough level. For example, at
            // breakthrough level 1, level 2 challenges can finish but level 3 stops the walk. Id 0
            // skips the level check.
            var challengeConfig = challengeConfigList[i];

            //重量检查
            if (challengeConfig.weight > monsterWeight)
                break;
            
            //突破等级检查
            if (monsterId > 0 && challengeConfig.level - monsterBreakthroughLevel > 1)  //单吃一个怪物怪物的挑战
                break;
            
            lastFinishedIdx = i;
        }

        return lastFinishedIdx;
    }

    //获得 怪物收出相关 挑战加成倍率
    public static BigNumber GetMonsterOutputValueChallengeRate(int monsterId)
    {
        // Multiplies three rates, each 1 when absent: the monster's challenge rate, the global
        // rate under key 0, and the breakthrough rate under the monster id. These maps are keyed
        // by buff type, so monster ids double as buff type values here.
        BigNumber monsterRate = rateMap.ContainsKey(monsterId) ? rateMap[monsterId] : BigNumber.one;
        BigNumber globalRate = rateMap.ContainsKey(0) ? rateMap[0] : BigNumber.one;
        BigNumber breakthroughRate = breakthroughRateMap.ContainsKey(monsterId) ? breakthroughRateMap[monsterId] : BigNumber.one;

        return monsterRate * globalRate * breakthroughRate;
    }
    
    //获得 怪物独立出产时间 相关 挑战加成倍率
    public static BigNumber GetMonsterOutputTimeChallengeRate(int monsterId)
    {
        // 产出时间有单独的计算方式，如果直接拿运行产出计算的rate算；和出产缩小相反，应为出产缩小是除法，出产产物时间则要乘法（不改变加成大小情况下）
        var timeMonsterId = monsterId + 400;
        // Time rates live under the monster id plus 400, and the global time rate under 400; for
        // example, monster 3 reads key 403. The product is inverted, so a combined 2 returns 0.5.
        BigNumber monsterRate = rateMap.ContainsKey(timeMonsterId) ? rateMap[timeMonsterId] : BigNumber.one;
        BigNumber globalRate = rateMap.ContainsKey(400) ? rateMap[400] : BigNumber.one;
        
        BigNumber breakthroughRate = breakthroughRateMap.ContainsKey(timeMonsterId) ? breakthroughRateMap[timeMonsterId] : BigNumber.one;

        var finalRate = monsterRate * globalRate * breakthroughRate;
        
        return BigNumber.one / finalRate;
    }

    #region 怪物突破

    //怪物突破，使该怪物突破等级增加一级
    public static bool DoBreakthrough(int monsterId)
    {
        GameEntity monsterEntity = MonsterUtils.GetMonster(monsterId);

        if (monsterEntity == null)
            return false;

        GetMonsterFinishedAndNextChallenge(monsterId, out var _, out var nextChallenge);
        
        //突破前提检查
        int currentLevel = MonsterUtils.GetBreakthroughLevel(monsterEntity);
        int targetLevel = currentLevel + 1;
        // The next unfinished challenge must sit exactly two levels above the current one, meaning
        // every challenge up to the target level is done. For example, at level 1 the target is 2,
        // so the next challenge must be level 3. A null next challenge fails too.
        if (nextChallenge == null || nextChallenge.level - targetLevel != 1)
        {
            UnityEngine.Debug.Log($"[ChallengeUtils.DoBreakthrough] Failed: have not completed the target challenge");
            return false;
        }
        BreakthroughConfig breakthroughConfig = BreakthroughConfigManager.Instance.GetConfigByMonsterAndLevel(monsterId, targetLevel);
        // The target level's breakthrough config must exist, and the monster's weight must reach
        // its weight.
        if (MonsterUtils.GetWeight(monsterEntity) < breakthroughConfig.weight)
        {
            UnityEngine.Debug.Log($"[ChallengeUtils.DoBreakthrough] Failed: weight is not enough");
            return false;
        }

        // Rates follow through OnMonsterBreakthroughLevelChanged, which routes into
        // UpdateMonsterChallengeInfo.
        MonsterUtils.UpdateBreakthrough(monsterEntity, targetLevel);
        
        return true;
    }

    public static void OnMonsterBreakthroughLevelChanged(GameEntity monsterEntity)
    {
        UpdateMonsterChallengeInfo(monsterEntity);
    }

    //Get/Set 怪物突破等级
    public static int GetMonsterLastBreakthroughLevel(int monsterId)
    {
        if (lastBreakthroughLevelMap != null && lastBreakthroughLevelMap.ContainsKey(monsterId))
            return lastBreakthroughLevelMap[monsterId];

        return 0;
    }

    //记录并计算 怪物突破等级加成倍率
    private static int _updateBreakthroughRateMap(int monsterId)
    {
        //new arrived level
        var newLevel = MonsterUtils.GetBreakthroughLevel(monsterId);
        // This is 0 until a level has been recorded for the monster.
        var lastLevel = GetMonsterLastBreakthroughLevel(monsterId);

        // Applies each newly reached level's buff once. For example, recorded 1 and current 3
        // multiply in levels 2 and 3 and return 2. If the current level is not above the recorded
        // one, the loop does nothing and the recorded level is just overwritten.
        for (int level = lastLevel + 1; level <= newLevel; level++)
        {
            var config = BreakthroughConfigManager.Instance.GetConfigByMonsterAndLevel(monsterId, level);
            if (!breakthroughRateMap.TryGetValue(config.buff_type, out var rate))
            {
                rate = BigNumber.one;
            }

            rate *= config.buff_value;
            breakthroughRateMap[config.buff_type] = rate;
        }
        
        lastBreakthroughLevelMap[monsterId] = newLevel;

        return newLevel - lastLevel;
    }

    #endregion

    #region 是否可挑战

    //获取怪物相关活动是否可挑战
    public static List<bool> GetMonsterAbleToChallenge()
    {
        // Produces one flag per monster, in ForeachMonster order. A flag is true when that
        // monster's weight already meets its next breakthrough weight.
        List<bool> ret = new List<bool>();
        
        MonsterUtils.ForeachMonster((monsterEntity) =>
        {
            bool ableToChallenge = IsMonsterAbleToBreakthrough(monsterEntity);
            ret.Add(ableToChallenge);
        });

        return ret;
    }

    public static bool IsMonsterAbleToBreakthrough(GameEntity monsterEntity)
    {
        int weight = MonsterUtils.GetWeight(monsterEntity);
        // The config for the level after the current one must exist.
        int level = MonsterUtils.GetBreakthroughLevel(monsterEntity) + 1;
        var breakthroughConfig = BreakthroughConfigManager.Instance.GetConfigByMonsterAndLevel(monsterEntity.monster.id, level);
        return weight >= breakthroughConfig.weight;
    }

    #endregion
}
