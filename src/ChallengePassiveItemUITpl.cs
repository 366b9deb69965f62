/*
 * Shows one passive challenge star on a nebula. It marks itself reached when the monster's current
 * weight meets the challenge weight, and shows the required weight and the buff description. It
 * sits where the nebula panel places it, and that panel reads its target weight to fill the
 * connecting lines.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Belsaro;
using DG.Tweening;
using UIBinderGenerator;

// 无限挑战-节点列表-关卡进度条模板（被动效果）
public class ChallengePassiveItemUITpl : ChallengePassiveItemUITplGen
{
    public ChallengeConfig config { get; private set; }

    /// Awake 阶段预制件的初始化逻辑，仅包含该预制件生命周期内，有且仅有一次执行的逻辑，使用 OnAwake 回调
    protected override void OnAwake()
    {
        base.OnAwake();

        ChallengePassiveItemPool.Instance.SetTemplatePrefab(gameObject);
    }
    
    public void Initialize(ChallengeConfig challengeConfig, int index, Vector2 pos)
    {
        // Kept even when null, so GetTargetWeight falls back to 0.
        config = challengeConfig;
        
        if (config == null)
            return;
        
        GameEntity monsterEntity = MonsterUtils.GetMonster(config.monster_id);
        int weight = MonsterUtils.GetWeight(monsterEntity);
        string monsterName = MonsterUtils.GetName(monsterEntity);
        var buffTypeConfig = BuffTypeConfig.Get(config.buff_type);
        
        c_image_icon_got.enabled = weight >= config.weight;
        c_node_effect.gameObject.SetActiveIfNeeded(weight >= config.weight);
        c_text_requirement.text = Lang.Get("BREAKTHROUGH_PASSIVE_ITEM", "{weight}", config.weight);
        // The buff text is built from the buff type config plus buff_value as a string.
        c_text_buff.text = BuffTypeUtils.GetFullDescription(buffTypeConfig, config.buff_value.ToString());
        
        rectTransform.anchoredPosition = pos;
    }

    public int GetTargetWeight()
    {
        return config?.weight ?? 0;
    }
}
