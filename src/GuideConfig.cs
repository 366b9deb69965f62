/*
 * Holds one guide step, with next_id linking to another step and text fields for chat, highlight
 * and buttons, plus static shortcuts to the GuideConfigManager singleton.
 */
using System.Collections.Generic;
using Belsaro;

public class GuideConfig : IGameConfig
{
    public int id { get; private set; }
    public int next_id { get; private set; }
    public string chat { get; private set; }
    public string high_light { get; private set; }
    public string special_str { get; private set; }
    public string open_btn { get; private set; }
    /// <summary>
    /// Reads columns 0 to 5 by position; next_id is only stored here, and following the chain is
    /// left to callers.
    /// </summary>
    public void FromRow(DataRow row)
    {
        id = row.getInt32(0);
        next_id = row.getInt32(1);
        chat = row.getString(2);
        high_light = row.getString(3);
        special_str = row.getString(4);
        open_btn = row.getString(5);
    }
    
    public static GuideConfigManager Manager
    {
        get
        {
            return GuideConfigManager.Instance;
        }
    }
    public static Dictionary<int, GuideConfig> ConfigMap
    {
        get 
        {
            return Manager.ConfigMap;
        }
    }
    public static GuideConfig Get(int id)
    {
        return Manager.GetConfig(id);
    }
}
