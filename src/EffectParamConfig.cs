/*
 * Holds one effect's parameters (a prefab path, timing values and two mask flags) read from a
 * table row, with static shortcuts to the EffectParamConfigManager singleton.
 */
using System.Collections.Generic;
using Belsaro;

public class EffectParamConfig : IGameConfig
{
    public int id { get; private set; }
    public string name { get; private set; }
    public string prefabUrl { get; private set; }
    public float duration { get; private set; }
    public float triggertime { get; private set; }
    public int need_mask { get; private set; }
    public int need_close_mask { get; private set; }
    /// <summary>
    /// Reads columns 0 to 6 by position; duration and triggertime come from getFloat32, and the
    /// masks are stored as ints.
    /// </summary>
    public void FromRow(DataRow row)
    {
        id = row.getInt32(0);
        name = row.getString(1);
        prefabUrl = row.getString(2);
        duration = row.getFloat32(3);
        triggertime = row.getFloat32(4);
        need_mask = row.getInt32(5);
        need_close_mask = row.getInt32(6);
    }
    
    public static EffectParamConfigManager Manager
    {
        get
        {
            return EffectParamConfigManager.Instance;
        }
    }
    public static Dictionary<int, EffectParamConfig> ConfigMap
    {
        get 
        {
            return Manager.ConfigMap;
        }
    }
    public static EffectParamConfig Get(int id)
    {
        return Manager.GetConfig(id);
    }
}
