/*
 * Holds one buff type's description texts and offers two lookups: Get uses the manager's key,
 * while GetBuffTypeData scans every entry comparing buff_type.
 */
using System.Collections.Generic;
using Belsaro;

public class BuffTypeConfig : IGameConfig
{
    public int buff_type { get; private set; }
    public string desc { get; private set; }
    public string desc_part1 { get; private set; }
    public string desc_part2 { get; private set; }
    public string desc_operator { get; private set; }
    public void FromRow(DataRow row)
    {
        buff_type = row.getInt32(0);
        desc = row.getString(1);
        desc_part1 = row.getString(2);
        desc_part2 = row.getString(3);
        desc_operator = row.getString(4);
    }
    
    /// <summary>
    /// Linear scan over ConfigMap that returns the first entry whose buff_type matches, in the
    /// dictionary's enumeration order, or null when none does.
    /// </summary>
    public static BuffTypeConfig GetBuffTypeData(int buff_type)
    {
        foreach (var pair in ConfigMap)
        {
            if (pair.Value.buff_type == buff_type)
                return pair.Value;
        }

        return null;
    }

    public static BuffTypeConfigManager Manager
    {
        get
        {
            return BuffTypeConfigManager.Instance;
        }
    }
    public static Dictionary<int, BuffTypeConfig> ConfigMap
    {
        get 
        {
            return Manager.ConfigMap;
        }
    }
    /// <summary>
    /// Keyed lookup through the manager, using buff_type as the key.
    /// </summary>
    public static BuffTypeConfig Get(int buff_type)
    {
        return Manager.GetConfig(buff_type);
    }
}
