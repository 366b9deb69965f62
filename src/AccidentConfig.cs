/*
 * Holds one row of accident settings, filled by FromRow, and exposes static shortcuts that forward
 * to the AccidentConfigManager singleton so callers can read the whole map or a single entry
 * without holding the manager.
 */
using System.Collections.Generic;
using Belsaro;

public class AccidentConfig : IGameConfig
{
    public int id { get; private set; }
    public int effect_type { get; private set; }
    public int effect_value { get; private set; }
    public int is_percent_value { get; private set; }
    public int event_type { get; private set; }
    public int monster_id { get; private set; }
    public string intro { get; private set; }
    public string red_string { get; private set; }
    public string effect_intro { get; private set; }
    /// <summary>
    /// Copies the row's nine values by position 0 to 8; the order must match the table's column
    /// order or fields receive the wrong values.
    /// </summary>
    public void FromRow(DataRow row)
    {
        id = row.getInt32(0);
        effect_type = row.getInt32(1);
        effect_value = row.getInt32(2);
        is_percent_value = row.getInt32(3);
        event_type = row.getInt32(4);
        monster_id = row.getInt32(5);
        intro = row.getString(6);
        red_string = row.getString(7);
        effect_intro = row.getString(8);
    }
    
    public static AccidentConfigManager Manager
    {
        get
        {
            return AccidentConfigManager.Instance;
        }
    }
    public static Dictionary<int, AccidentConfig> ConfigMap
    {
        get 
        {
            return Manager.ConfigMap;
        }
    }
    public static AccidentConfig Get(int id)
    {
        return Manager.GetConfig(id);
    }
}
