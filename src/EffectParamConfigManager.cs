/*
 * Singleton manager for EffectParamConfig rows from the "cfg_effect_param" table; it adds no
 * indexing, so lookups go only through the base map by id.
 */
using Belsaro;

public class EffectParamConfigManager : GameConfigManager<int, EffectParamConfig>
{
    #region fixed method
    public static EffectParamConfigManager Instance
    {
        get
        {
            return Singleton<EffectParamConfigManager>.Instance;
        }
    }
    public static EffectParamConfigManager getInstance()
    {
        return Singleton<EffectParamConfigManager>.Instance;
    }
    #endregion
    
    public EffectParamConfigManager() : base("cfg_effect_param")
    {
    }
}
