/*
 * Loads "cfg_money_tech" rows and builds each row's Cost as it loads; once all rows are in, it
 * copies the map's values into ConfigList for access by index.
 */
using System.Collections.Generic;
using System.Linq;
using Belsaro;

public class MoneyTechConfigManager : GameConfigManager<int, MoneyTechConfig>
{
    /// <summary>
    /// Null until OnConfigAllLoaded runs; holds a snapshot in ConfigMap's value order, which later
    /// changes to the map do not update.
    /// </summary>
    public List<MoneyTechConfig> ConfigList { get; private set; }
    
    protected override void OnConfigLoaded(int key, MoneyTechConfig config)
    {
        base.OnConfigLoaded(key, config);
        config.InitCost();
    }

    protected override void OnConfigAllLoaded()
    {
        base.OnConfigAllLoaded();
        ConfigList = ConfigMap.Values.ToList();
    }
    
    #region static method
    public static MoneyTechConfigManager Instance
    {
        get
        {
            return Singleton<MoneyTechConfigManager>.Instance;
        }
    }
    public static MoneyTechConfigManager getInstance()
    {
        return Singleton<MoneyTechConfigManager>.Instance;
    }
    #endregion
    
    public MoneyTechConfigManager() : base("cfg_money_tech")
    {
    }
}
