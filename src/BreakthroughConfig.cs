/*
 * Holds one breakthrough row for a monster and level, with a weight, a buff and five star_pos
 * strings, plus static shortcuts to the BreakthroughConfigManager singleton.
 */
using System.Collections.Generic;
using Belsaro;

public class BreakthroughConfig : IGameConfig
{
    public int id { get; private set; }
    public int monster_id { get; private set; }
    public int level { get; private set; }
    public int weight { get; private set; }
    public int buff_type { get; private set; }
    public double buff_value { get; private set; }
    /// <summary>
    /// Always has five entries after FromRow, taken from columns 6 to 10 in order.
    /// </summary>
    public string[] star_pos { get; private set; }
    /// <summary>
    /// Reads columns 0 to 5 into scalar fields, with buff_value as a double, then allocates a fresh
    /// array for star_pos.
    /// </summary>
    public void FromRow(DataRow row)
    {
        id = row.getInt32(0);
        monster_id = row.getInt32(1);
        level = row.getInt32(2);
        weight = row.getInt32(3);
        buff_type = row.getInt32(4);
        buff_value = row.getDouble(5);
        star_pos = new string[5];
        star_pos[0] = row.getString(6);
        star_pos[1] = row.getString(7);
        star_pos[2] = row.getString(8);
        star_pos[3] = row.getString(9);
        star_pos[4] = row.getString(10);
    }
    
    public static BreakthroughConfigManager Manager
    {
        get
        {
            return BreakthroughConfigManager.Instance;
        }
    }
    public static Dictionary<int, BreakthroughConfig> ConfigMap
    {
        get 
        {
            return Manager.ConfigMap;
        }
    }
    public static BreakthroughConfig Get(int id)
    {
        return Manager.GetConfig(id);
    }
}
