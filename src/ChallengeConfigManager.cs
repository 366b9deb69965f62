/*
 * Loads "cfg_challenge" rows and groups them by monster_id as each row is loaded, then serves
 * either a monster's whole list or a filtered copy for one level.
 */
using System.Collections.Generic;
using Belsaro;

public class ChallengeConfigManager : GameConfigManager<int, ChallengeConfig>
{
    public readonly Dictionary<int, List<ChallengeConfig>> monsterChallengesDict = new Dictionary<int, List<ChallengeConfig>>();
    
    /// <summary>
    /// Runs for each row after the base stores it; the first row seen for a monster creates that
    /// monster's list.
    /// </summary>
    protected override void OnConfigLoaded(int key, ChallengeConfig config)
    {
        base.OnConfigLoaded(key, config);
        List<ChallengeConfig> list = null;
        if (!monsterChallengesDict.TryGetValue(config.monster_id, out list))
        {
            list = new List<ChallengeConfig>();
            monsterChallengesDict.Add(config.monster_id, list);
        }
        list.Add(config);
    }
    
    /// <summary>
    /// Returns the shared stored list, or null when the monster has no rows.
    /// </summary>
    public List<ChallengeConfig> GetConfigArrayByMonsterId(int monsterId)
    {
        List<ChallengeConfig> list = null;
        monsterChallengesDict.TryGetValue(monsterId, out list);
        return list;
    }

    /// <summary>
    /// Always returns a new list, empty rather than null when nothing matches; rows at levels 1, 2
    /// and 2 with breakthroughLevel 2 yield two entries in load order.
    /// </summary>
    public List<ChallengeConfig> GetConfigArrayByMonsterAndBreakthroughLevel(int monsterId, int breakthroughLevel)
    {
        List<ChallengeConfig> configs = new List<ChallengeConfig>();
        List<ChallengeConfig> list = null;
        if (!monsterChallengesDict.TryGetValue(monsterId, out list))
        {
            return configs;
        }
        foreach (var config in list)
        {
            if (config.level == breakthroughLevel)
                configs.Add(config);
        }
        return configs;
    }
    
    #region static method
    public static ChallengeConfigManager Instance
    {
        get
        {
            return Singleton<ChallengeConfigManager>.Instance;
        }
    }
    public static ChallengeConfigManager getInstance()
    {
        return Singleton<ChallengeConfigManager>.Instance;
    }
    #endregion
    
    public ChallengeConfigManager() : base("cfg_challenge")
    {
    }
}
