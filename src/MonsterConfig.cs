/*
 * Holds one monster's base production, time, cost, cost growth, unlock reward and display texts,
 * and turns each num/unit pair into a BigNumber on demand, with static shortcuts to the
 * MonsterConfigManager singleton.
 */
using System.Collections.Generic;
using Belsaro;

public class MonsterConfig : IGameConfig
{
    public int id { get; private set; }
    public double base_add_num { get; private set; }
    public int base_add_unit { get; private set; }
    public int base_time { get; private set; }
    public double base_cost_num { get; private set; }
    public int base_cost_unit { get; private set; }
    public double cost_add { get; private set; }
    public double unlock_reward_num { get; private set; }
    public int unlock_reward_unit { get; private set; }
    public string name { get; private set; }
    public string factory_name { get; private set; }
    public string desc { get; private set; }
    public string power { get; private set; }
    public string icon { get; private set; }
    /// <summary>
    /// Reads columns 0 to 13 by position: numeric fields in 0 to 8, text fields in 9 to 13.
    /// </summary>
    public void FromRow(DataRow row)
    {
        id = row.getInt32(0);
        base_add_num = row.getDouble(1);
        base_add_unit = row.getInt32(2);
        base_time = row.getInt32(3);
        base_cost_num = row.getDouble(4);
        base_cost_unit = row.getInt32(5);
        cost_add = row.getDouble(6);
        unlock_reward_num = row.getDouble(7);
        unlock_reward_unit = row.getInt32(8);
        name = row.getString(9);
        factory_name = row.getString(10);
        desc = row.getString(11);
        power = row.getString(12);
        icon = row.getString(13);
    }
    
    /// <summary>
    /// Constructs a new BigNumber from base_add_num and base_add_unit on every read, so repeated
    /// reads allocate each time.
    /// </summary>
    public BigNumber baseAdd
    {
        get
        {
            return new BigNumber(base_add_num, base_add_unit);
        }
    }
    /// <summary>
    /// Follows the same pattern from base_cost_num and base_cost_unit; cost_add stays a plain
    /// double.
    /// </summary>
    public BigNumber baseCost
    {
        get
        {
            return new BigNumber(base_cost_num, base_cost_unit);
        }
    }
    /// <summary>
    /// Follows the same pattern from unlock_reward_num and unlock_reward_unit.
    /// </summary>
    public BigNumber unlockReward
    {
        get
        {
            return new BigNumber(unlock_reward_num, unlock_reward_unit);
        }
    }

    public static MonsterConfigManager Manager
    {
        get
        {
            return MonsterConfigManager.Instance;
        }
    }
    public static Dictionary<int, MonsterConfig> ConfigMap
    {
        get 
        {
            return Manager.ConfigMap;
        }
    }
    public static MonsterConfig Get(int id)
    {
        return Manager.GetConfig(id);
    }
}
