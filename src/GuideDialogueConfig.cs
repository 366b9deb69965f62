/*
 * Holds one dialogue line of a guide shot, linked onward by next_id, with a delay, speaker name,
 * text and voice, plus static shortcuts to the GuideDialogueConfigManager singleton.
 */
using System.Collections.Generic;
using Belsaro;

public class GuideDialogueConfig : IGameConfig
{
    public int id { get; private set; }
    public int next_id { get; private set; }
    /// <summary>
    /// Groups lines into shots; the manager treats the smallest id for each shot_id as that shot's
    /// first line.
    /// </summary>
    public int shot_id { get; private set; }
    public float time_delay { get; private set; }
    public string character_name { get; private set; }
    public string dialogue_content { get; private set; }
    public string voice { get; private set; }
    public void FromRow(DataRow row)
    {
        id = row.getInt32(0);
        next_id = row.getInt32(1);
        shot_id = row.getInt32(2);
        time_delay = row.getFloat32(3);
        character_name = row.getString(4);
        dialogue_content = row.getString(5);
        voice = row.getString(6);
    }
    
    public static GuideDialogueConfigManager Manager
    {
        get
        {
            return GuideDialogueConfigManager.Instance;
        }
    }
    public static Dictionary<int, GuideDialogueConfig> ConfigMap
    {
        get 
        {
            return Manager.ConfigMap;
        }
    }
    public static GuideDialogueConfig Get(int id)
    {
        return Manager.GetConfig(id);
    }
}
