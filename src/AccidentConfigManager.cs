/*
 * Singleton manager for AccidentConfig, tied to the table name "cfg_accident" through the base
 * constructor; Instance and getInstance return the same shared object.
 */
using Belsaro;

public class AccidentConfigManager : GameConfigManager<int, AccidentConfig>
{
    #region fixed method
    public static AccidentConfigManager Instance
    {
        get
        {
            return Singleton<AccidentConfigManager>.Instance;
        }
    }
    public static AccidentConfigManager getInstance()
    {
        return Singleton<AccidentConfigManager>.Instance;
    }
    #endregion
    
    public AccidentConfigManager() : base("cfg_accident")
    {
    }
}
