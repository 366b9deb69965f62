/*
 * Loads "cfg_breakthrough" rows and, as each row arrives, appends it to a per-monster list so all
 * levels of one monster can be fetched together; single entries are found by a composite key.
 */
using System.Collections.Generic;
using Belsaro;

public class BreakthroughConfigManager : GameConfigManager<int, BreakthroughConfig>
{
    public readonly Dictionary<int, List<BreakthroughConfig>> monsterBreakthroughMap = new Dictionary<int, List<BreakthroughConfig>>();
    
    protected override void OnConfigLoaded(int key, BreakthroughConfig config)
    {
        base.OnConfigLoaded(key, config);
        List<BreakthroughConfig> list = null;
        if (!monsterBreakthroughMap.TryGetValue(config.monster_id, out list))
        {
            list = new List<BreakthroughConfig>();
            monsterBreakthroughMap.Add(config.monster_id, list);
        }
        list.Add(config);
    }
    
    /// <summary>
    /// Returns null for a monster with no rows.
    /// </summary>
    public List<BreakthroughConfig> GetConfigsByMonster(int monsterId)
    {
        List<BreakthroughConfig> list = null;
        monsterBreakthroughMap.TryGetValue(monsterId, out list);
        return list;
    }

    /// <summary>
    /// Builds the key as monsterId * 1000 + level, so monster 12 at level 3 gives 12003; it only
    /// finds rows whose id follows that scheme.
    /// </summary>
    public BreakthroughConfig GetConfigByMonsterAndLevel(int monsterId, int level)
    {
        int key = monsterId * 1000 + level;
        return GetConfig(key);
    }
    
    #region static method
    public static BreakthroughConfigManager Instance
    {
        get
        {
            return Singleton<BreakthroughConfigManager>.Instance;
        }
    }
    public static BreakthroughConfigManager getInstance()
    {
        return Singleton<BreakthroughConfigManager>.Instance;
    }
    #endregion
    
    public BreakthroughConfigManager() : base("cfg_breakthrough")
    {
    }
}
