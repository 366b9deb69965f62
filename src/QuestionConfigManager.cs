/*
 * Loads "cfg_question" rows, copies them into ConfigList after all are loaded, and serves a
 * randomly chosen entry from that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belsaro;

public class QuestionConfigManager : GameConfigManager<int, QuestionConfig>
{
    public List<QuestionConfig> ConfigList { get; private set; }
    
    protected override void OnConfigAllLoaded()
    {
        base.OnConfigAllLoaded();
        ConfigList = ConfigMap.Values.ToList();
    }

    /// <summary>
    /// Needs OnConfigAllLoaded to have run, since ConfigList is null before it; an empty list gives
    /// null, otherwise MathUtil.random(0, Count) picks the index.
    /// </summary>
    public QuestionConfig GetRandomQuestion()
    {
        if (ConfigList.Count < 1)
            return null;

        return ConfigList[MathUtil.random(0, ConfigList.Count)];
    }
    
    #region static method
    public static QuestionConfigManager Instance
    {
        get
        {
            return Singleton<QuestionConfigManager>.Instance;
        }
    }
    public static QuestionConfigManager getInstance()
    {
        return Singleton<QuestionConfigManager>.Instance;
    }
    #endregion
    
    public QuestionConfigManager() : base("cfg_question")
    {
    }
}
