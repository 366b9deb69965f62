/*
 * Holds one challenge row tied to a monster and a breakthrough level, carrying a weight and a
 * buff, with static shortcuts to the ChallengeConfigManager singleton.
 */
using System.Collections.Generic;
using Belsaro;

public class ChallengeConfig : IGameConfig
{
    public int id { get; private set; }
    public int monster_id { get; private set; }
    public int level { get; private set; }
    public int weight { get; private set; }
    public int buff_type { get; private set; }
    public double buff_value { get; private set; }
    /// <summary>
    /// Reads columns 0 to 5 by position; buff_value is read as a double while the other fields are
    /// integers.
    /// </summary>
    public void FromRow(DataRow row)
    {
        id = row.getInt32(0);
        monster_id = row.getInt32(1);
        level = row.getInt32(2);
        weight = row.getInt32(3);
        buff_type = row.getInt32(4);
        buff_value = row.getDouble(5);
    }
    
    public static ChallengeConfigManager Manager
    {
        get
        {
            return ChallengeConfigManager.Instance;
        }
    }
    public static Dictionary<int, ChallengeConfig> ConfigMap
    {
        get 
        {
            return Manager.ConfigMap;
        }
    }
    public static ChallengeConfig Get(int id)
    {
        return Manager.GetConfig(id);
    }
}
