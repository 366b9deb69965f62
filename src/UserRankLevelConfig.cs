/*
 * Holds one user rank level: a money amount as money_num and money_unit, big and small level
 * labels and a chat text, plus static shortcuts to the UserRankLevelConfigManager singleton.
 */
using System.Collections.Generic;
using Belsaro;

public class UserRankLevelConfig : IGameConfig
{
    public int id { get; private set; }
    public double money_num { get; private set; }
    public int money_unit { get; private set; }
    public int big_level { get; private set; }
    public string small_level { get; private set; }
    public string chat { get; private set; }
    /// <summary>
    /// Reads columns 0 to 5 by position; small_level is a string while big_level is an int.
    /// </summary>
    public void FromRow(DataRow row)
    {
        id = row.getInt32(0);
        money_num = row.getDouble(1);
        money_unit = row.getInt32(2);
        big_level = row.getInt32(3);
        small_level = row.getString(4);
        chat = row.getString(5);
    }
    
    /// <summary>
    /// Each read builds a new BigNumber from money_num and money_unit.
    /// </summary>
    public BigNumber historyMoney
    {
        get
        {
            return new BigNumber(money_num, money_unit);
        }
    }

    public static UserRankLevelConfigManager Manager
    {
        get
        {
            return UserRankLevelConfigManager.Instance;
        }
    }
    public static Dictionary<int, UserRankLevelConfig> ConfigMap
    {
        get 
        {
            return Manager.ConfigMap;
        }
    }
    public static UserRankLevelConfig Get(int id)
    {
        return Manager.GetConfig(id);
    }
}
