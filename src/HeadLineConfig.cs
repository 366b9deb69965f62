/*
 * Holds one headline row: a number split into num and unit, title and bagua texts with their
 * red_string parts, a num_rand string and rank-change data, plus static shortcuts to the
 * HeadLineConfigManager singleton.
 */
using System.Collections.Generic;
using Belsaro;

public class HeadLineConfig : IGameConfig
{
    public int id { get; private set; }
    /// <summary>
    /// Paired with unit; unlike MoneyTechConfig and MonsterConfig, this class builds no BigNumber
    /// from the pair.
    /// </summary>
    public double num { get; private set; }
    public int unit { get; private set; }
    public string title { get; private set; }
    public string title_red_string { get; private set; }
    public string bagua { get; private set; }
    public string bagua_red_string { get; private set; }
    public string num_rand { get; private set; }
    public bool is_rank_upgrade { get; private set; }
    public string rank_name { get; private set; }
    /// <summary>
    /// Reads columns 0 to 9 by position; is_rank_upgrade is read with getBool.
    /// </summary>
    public void FromRow(DataRow row)
    {
        id = row.getInt32(0);
        num = row.getDouble(1);
        unit = row.getInt32(2);
        title = row.getString(3);
        title_red_string = row.getString(4);
        bagua = row.getString(5);
        bagua_red_string = row.getString(6);
        num_rand = row.getString(7);
        is_rank_upgrade = row.getBool(8);
        rank_name = row.getString(9);
    }
    
    public static HeadLineConfigManager Manager
    {
        get
        {
            return HeadLineConfigManager.Instance;
        }
    }
    public static Dictionary<int, HeadLineConfig> ConfigMap
    {
        get 
        {
            return Manager.ConfigMap;
        }
    }
    public static HeadLineConfig Get(int id)
    {
        return Manager.GetConfig(id);
    }
}
