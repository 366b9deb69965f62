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

    public QuestionConfig GetRandomQuestion()
    {
        if (ConfigList.Count < 1)
            return null;

        var count = ConfigList.Count;
        var index = MathUtil.random(0, count);
        return ConfigList[index];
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
