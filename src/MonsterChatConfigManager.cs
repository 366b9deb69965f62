/*
 * Loads "cfg_monster_chat" rows and groups them by id / 100, so ids 1200 to 1299 all fall under
 * group 12, in load order. Lookups return a group's list or one line by position, falling back to
 * the row whose id is the group times 100.
 */
using System;
using System.Collections.Generic;
using Belsaro;

public class MonsterChatConfigManager : GameConfigManager<int, MonsterChatConfig>
{
    private Dictionary<int, List<MonsterChatConfig>> _config_list_map = new Dictionary<int, List<MonsterChatConfig>>();

    protected override void OnConfigLoaded(int key, MonsterChatConfig config)
    {
        base.OnConfigLoaded(key, config);
        var mid = config.id / 100;
        if (!_config_list_map.TryGetValue(mid, out var list))
        {
            list = new List<MonsterChatConfig>();
            _config_list_map.Add(mid, list);
        }
        list.Add(config);
    }

    public List<MonsterChatConfig> GetChatList(int mid)
    {
        if (_config_list_map.TryGetValue(mid, out var list))
        {
            return list;
        }

        return null;
    }
    
    /// <summary>
    /// A count within range picks list[count]; otherwise it returns GetConfig(mid * 100), so mid 12
    /// with three lines and count 5 falls back to id 1200.
    /// </summary>
    public MonsterChatConfig GetChatData(int count, int mid)
    {
        if (_config_list_map.TryGetValue(mid, out var list))
        {
            if (count < list.Count)
            {
                return list[count];
            }
        }
        
        return GetConfig(mid * 100);
    }
    
    #region static method
    public static MonsterChatConfigManager Instance
    {
        get
        {
            return Singleton<MonsterChatConfigManager>.Instance;
        }
    }
    public static MonsterChatConfigManager getInstance()
    {
        return Singleton<MonsterChatConfigManager>.Instance;
    }
    #endregion
    
    public MonsterChatConfigManager() : base("cfg_monster_chat")
    {
    }
}
