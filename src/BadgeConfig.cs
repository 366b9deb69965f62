/*
 * Holds one badge row, with text fields and the integer codes that BadgeConfigManager casts to
 * BadgeUnlockType and BadgeQualityType when it groups badges, plus static shortcuts to that
 * manager's singleton.
 */
using System.Collections.Generic;
using Belsaro;

public class BadgeConfig : IGameConfig
{
    public int id { get; private set; }
    public string name { get; private set; }
    public string intro { get; private set; }
    public string unlock_intro { get; private set; }
    public string output_intro { get; private set; }
    /// <summary>
    /// Stored as int; BadgeConfigManager casts it to BadgeUnlockType to build its unlock index.
    /// </summary>
    public int unlock_type { get; private set; }
    public int unlock_param_a { get; private set; }
    public int unlock_param_b { get; private set; }
    public int output_type { get; private set; }
    public int output_value { get; private set; }
    /// <summary>
    /// Stored as int; BadgeConfigManager casts it to BadgeQualityType for its quality index.
    /// </summary>
    public int quality { get; private set; }
    /// <summary>
    /// Reads columns 0 to 10 in order: after id come the four strings, then the integers.
    /// </summary>
    public void FromRow(DataRow row)
    {
        id = row.getInt32(0);
        name = row.getString(1);
        intro = row.getString(2);
        unlock_intro = row.getString(3);
        output_intro = row.getString(4);
        unlock_type = row.getInt32(5);
        unlock_param_a = row.getInt32(6);
        unlock_param_b = row.getInt32(7);
        output_type = row.getInt32(8);
        output_value = row.getInt32(9);
        quality = row.getInt32(10);
    }
    
    public static BadgeConfigManager Manager
    {
        get
        {
            return BadgeConfigManager.Instance;
        }
    }
    public static Dictionary<int, BadgeConfig> ConfigMap
    {
        get 
        {
            return Manager.ConfigMap;
        }
    }
    public static BadgeConfig Get(int id)
    {
        return Manager.GetConfig(id);
    }
}
