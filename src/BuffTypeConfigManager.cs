/*
 * Singleton manager for BuffTypeConfig rows read from the "cfg_buff_type" table; Instance and
 * getInstance return the same shared object, and it adds no extra indexing.
 */
using Belsaro;

public class BuffTypeConfigManager : GameConfigManager<int, BuffTypeConfig>
{
    #region static method
    public static BuffTypeConfigManager Instance
    {
        get
        {
            return Singleton<BuffTypeConfigManager>.Instance;
        }
    }
    public static BuffTypeConfigManager getInstance()
    {
        return Singleton<BuffTypeConfigManager>.Instance;
    }
    #endregion
    
    public BuffTypeConfigManager() : base("cfg_buff_type")
    {
    }
}
