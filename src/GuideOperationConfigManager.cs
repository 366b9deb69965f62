/*
 * Singleton manager for GuideOperationConfig rows from "cfg_guide_operation", keyed by
 * operation_id; Instance and getInstance return the same object, and nothing extra is indexed.
 */
using Belsaro;

public class GuideOperationConfigManager : GameConfigManager<int, GuideOperationConfig>
{
    #region fixed method
    public static GuideOperationConfigManager Instance
    {
        get
        {
            return Singleton<GuideOperationConfigManager>.Instance;
        }
    }
    public static GuideOperationConfigManager getInstance()
    {
        return Singleton<GuideOperationConfigManager>.Instance;
    }
    #endregion
    
    public GuideOperationConfigManager() : base("cfg_guide_operation")
    {
    }
}
