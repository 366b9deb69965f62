/*
 * Shows the breakthrough node at the end of a nebula's path. It marks itself reached when the
 * monster's current weight meets the breakthrough config weight, and it places itself at the given
 * anchored position. The nebula panel spawns it and reads its target weight to draw the last line.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Belsaro;
using DG.Tweening;
using UIBinderGenerator;

// 无限挑战-节点列表-关卡进度条-强化关 模板
public class ChallengeActiveItemUITpl : ChallengeActiveItemUITplGen
{
    private readonly Vector2 tempPos = new Vector2(-223, 24);    //节点的默认坐标
    
    public BreakthroughConfig config { get; private set; }

    /// Awake 阶段预制件的初始化逻辑，仅包含该预制件生命周期内，有且仅有一次执行的逻辑，使用 OnAwake 回调
    protected override void OnAwake()
    {
        base.OnAwake();

        ChallengeActiveItemPool.Instance.SetTemplatePrefab(gameObject);
    }
    
    //初始化
    public void Initialize(BreakthroughConfig breakthroughConfig, Vector2 pos)
    {
        // Stored before the null check, so GetTargetWeight falls back to 0 for a null config.
        config = breakthroughConfig;

        if (config == null)
            return;
        
        int weight = MonsterUtils.GetWeight(MonsterUtils.GetMonster(breakthroughConfig.monster_id));

        var buffTypeConfig = BuffTypeConfig.Get(config.buff_type);
        string monsterName = MonsterUtils.GetName(MonsterUtils.GetMonster(config.monster_id));
        
        // Reached means current weight is at least the required weight. For example, weight 120
        // against 100 shows the icon and effect, while 99 hides both.
        c_image_icon_got.enabled = weight >= config.weight;
        c_node_effect.gameObject.SetActiveIfNeeded(weight >= config.weight);
        c_text_requirement.text = Lang.Get("BREAKTHROUGH_ACTIVE_ITEM", "{weight}", config.weight);
        
        rectTransform.anchoredPosition = pos;
    }

    public int GetTargetWeight()
    {
        return config?.weight ?? 0;
    }
}
