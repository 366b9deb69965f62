/*
 * Loads badge rows from "cfg_badge" and, once every row is in, builds two lookup tables that group
 * badges by unlock type and by quality. Both tables are built only in OnConfigAllLoaded, so the
 * two getters need that step to have run first; before it the fields are null and the getters
 * throw NullReferenceException. Lists keep the order in which ConfigMap enumerates its values.
 */
using System.Collections.Generic;
using Belsaro;

public class BadgeConfigManager : GameConfigManager<int, BadgeConfig>
{
    /// <summary>
    /// Maps each unlock type to the badges that have it; a new dictionary replaces it each time
    /// OnConfigAllLoaded runs.
    /// </summary>
    private Dictionary<BadgeUnlockType, List<BadgeConfig>> _unlock_type__cfg_array__map;

    private Dictionary<BadgeQualityType, List<BadgeConfig>> _quality_type__cfg_array__map;
    
    protected override void OnConfigAllLoaded()
    {
        base.OnConfigAllLoaded();
        {
            _unlock_type__cfg_array__map = new Dictionary<BadgeUnlockType, List<BadgeConfig>>();
            foreach(var item in ConfigMap)
            {
                var cfg = item.Value;
                List<BadgeConfig> list;
                // The first badge of a type creates and stores its list and later ones append, so
                // a type with three badges ends with one three-item list.
                if(!_unlock_type__cfg_array__map.TryGetValue((BadgeUnlockType)(cfg.unlock_type), out list))
                {
                    list = new List<BadgeConfig>();
                    _unlock_type__cfg_array__map[(BadgeUnlockType)(cfg.unlock_type)] = list;
                    list.Add(cfg);
                }
                else
                {
                    list.Add(cfg);
                }
            }
        }
        {
            _quality_type__cfg_array__map = new Dictionary<BadgeQualityType, List<BadgeConfig>>();
            foreach(var item in ConfigMap)
            {
                var cfg = item.Value;
                List<BadgeConfig> list;
                if(!_quality_type__cfg_array__map.TryGetValue((BadgeQualityType)(cfg.quality), out list))
                {
                    list = new List<BadgeConfig>();
                    _quality_type__cfg_array__map[(BadgeQualityType)(cfg.quality)] = list;
                    list.Add(cfg);
                }
                else
                {
                    list.Add(cfg);
                }
            }
        }
        
        
    }
    
    /// <summary>
    /// Returns the stored list itself, not a copy, so changes made by the caller alter the index;
    /// returns null when no badge has this type.
    /// </summary>
    public List<BadgeConfig> GetConfigArrayByUnlockType(BadgeUnlockType unlock_type)
    {
        List<BadgeConfig> list;
        if (!_unlock_type__cfg_array__map.TryGetValue(unlock_type, out list))
        {
            return null;
        }
        return list;
    }

    public List<BadgeConfig> GetConfigArrayByQuality(BadgeQualityType quality)
    {
        List<BadgeConfig> list;
        if (!_quality_type__cfg_array__map.TryGetValue(quality, out list))
        {
            return null;
        }
        return list;
    }
    
    #region static method
    public static BadgeConfigManager Instance
    {
        get
        {
            return Singleton<BadgeConfigManager>.Instance;
        }
    }
    public static BadgeConfigManager getInstance()
    {
        return Singleton<BadgeConfigManager>.Instance;
    }
    #endregion
    
    public BadgeConfigManager() : base("cfg_badge")
    {
    }
}
