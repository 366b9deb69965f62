/*
 * Loads "cfg_guide_dialogue" rows and tracks, for each shot_id, the lowest dialogue id seen so
 * far, so a shot's opening line can be found without scanning.
 */
using System.Collections.Generic;
using Belsaro;

public class GuideDialogueConfigManager : GameConfigManager<int, GuideDialogueConfig>
{
    private readonly Dictionary<int, int> shotBeginingDialogueIdMap = new Dictionary<int, int>();
    
    /// <summary>
    /// Keeps the minimum whatever the load order: ids 305, 301 and 303 for one shot leave 301
    /// stored.
    /// </summary>
    protected override void OnConfigLoaded(int key, GuideDialogueConfig config)
    {
        base.OnConfigLoaded(key, config);
        if (shotBeginingDialogueIdMap.ContainsKey(config.shot_id))
        {
            if (config.id < shotBeginingDialogueIdMap[config.shot_id])
                shotBeginingDialogueIdMap[config.shot_id] = config.id;
        }
        else
        {
            shotBeginingDialogueIdMap[config.shot_id] = config.id;
        }
    }

    /// <summary>
    /// Returns null for an unknown shot; otherwise fetches the stored id through the base
    /// getConfig.
    /// </summary>
    public GuideDialogueConfig getShotBeginingDialogue(int shotId)
    {
        int id;
        if (shotBeginingDialogueIdMap.TryGetValue(shotId, out id))
            return getConfig(id);
        return null;
    }
    
    #region static method
    public static GuideDialogueConfigManager Instance
    {
        get
        {
            return Singleton<GuideDialogueConfigManager>.Instance;
        }
    }
    public static GuideDialogueConfigManager getInstance()
    {
        return Singleton<GuideDialogueConfigManager>.Instance;
    }
    #endregion
    
    public GuideDialogueConfigManager() : base("cfg_guide_dialogue")
    {
    }
}
