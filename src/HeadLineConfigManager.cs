/*
 * Singleton manager for HeadLineConfig rows from the "cfg_head_line" table; Instance and
 * getInstance return the same shared object, with no added index.
 */
using Belsaro;

public class HeadLineConfigManager : GameConfigManager<int, HeadLineConfig>
{
    #region fixed method
    public static HeadLineConfigManager Instance
    {
        get
        {
            return Singleton<HeadLineConfigManager>.Instance;
        }
    }
    public static HeadLineConfigManager getInstance()
    {
        return Singleton<HeadLineConfigManager>.Instance;
    }
    #endregion
    
    public HeadLineConfigManager() : base("cfg_head_line")
    {
    }
}
