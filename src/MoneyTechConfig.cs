/*
 * Holds one money tech row: a cost as cost_num and cost_unit, a buff, and, after loading, a Cost
 * BigNumber built from that pair.
 */
using System.Collections.Generic;
using Belsaro;

public class MoneyTechConfig : IGameConfig
{
    public int id { get; private set; }
    public double cost_num { get; private set; }
    public int cost_unit { get; private set; }
    public int buff_type { get; private set; }
    public double buff_value { get; private set; }
    public string buff_value_show { get; private set; }
    public void FromRow(DataRow row)
    {
        id = row.getInt32(0);
        cost_num = row.getDouble(1);
        cost_unit = row.getInt32(2);
        buff_type = row.getInt32(3);
        buff_value = row.getDouble(4);
        buff_value_show = row.getString(5);
    }
    
    /// <summary>
    /// Null until InitCost runs; MoneyTechConfigManager calls it for each row as the row loads.
    /// </summary>
    public BigNumber Cost { get; private set; }
    /// <summary>
    /// Builds Cost from cost_num and cost_unit, so it must run after FromRow.
    /// </summary>
    public void InitCost()
    {
        Cost = new BigNumber(cost_num, cost_unit);
    }

    public static MoneyTechConfigManager Manager
    {
        get
        {
            return MoneyTechConfigManager.Instance;
        }
    }
    public static Dictionary<int, MoneyTechConfig> ConfigMap
    {
        get 
        {
            return Manager.ConfigMap;
        }
    }
    public static MoneyTechConfig Get(int id)
    {
        return Manager.GetConfig(id);
    }
}
