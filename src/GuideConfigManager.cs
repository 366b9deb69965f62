/*
 * Singleton manager for GuideConfig rows from "cfg_guide"; Instance and getInstance return the
 * same object, and no extra index is kept.
 */
using Belsaro;

public class GuideConfigManager : GameConfigManager<int, GuideConfig>
{
    #region fixed method
    public static GuideConfigManager Instance
    {
        get
        {
            return Singleton<GuideConfigManager>.Instance;
        }
    }
    public static GuideConfigManager getInstance()
    {
        return Singleton<GuideConfigManager>.Instance;
    }
    #endregion
    
    public GuideConfigManager() : base("cfg_guide")
    {
    }
}
