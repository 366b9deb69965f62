/*
 * Plays the pooled challenge-complete popup. Show spawns an instance, fills it from a challenge
 * config, queues it with FlowManager and plays a sound. OnHide returns the instance to the pool. A
 * local position is captured once, from the first instance to awake, and restored on every hide,
 * so each reused instance starts from the same spot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Belsaro;
using UIBinderGenerator;

// 无限挑战-通关动效 流程
public class ChallengeCompleteUIFlow : ChallengeCompleteUIFlowGen
{
    /// <summary>
    /// Static, so every pooled instance shares it, and it is set only once.
    /// </summary>
    private static Vector3? _localPosition;

    /// Awake 阶段预制件的初始化逻辑，仅包含该预制件生命周期内，有且仅有一次执行的逻辑，使用 OnAwake 回调
    protected override void OnAwake()
    {
        base.OnAwake();

        ChallengeCompletePool.Instance.SetTemplatePrefab(gameObject);

        // NSSCM初始位置归化
        if (!_localPosition.HasValue)
        {
            _localPosition = transform.localPosition;
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    /// 流程页签节点—隐藏之后回调接口
    protected override void OnHide()
    {
        base.OnHide();
        
        // The instance is despawned first, then its position is reset before a later Spawn can
        // hand it out again.
        ChallengeCompletePool.Instance.DespawnToHideLayer(this);
        
        //NSSCM初始位置归化
        if (_localPosition.HasValue)
        {
            transform.localPosition = _localPosition.Value;  
        }
    }

    public static void Show(ChallengeConfig challengeConfig)
    {
        ChallengeCompleteUIFlow flow = ChallengeCompletePool.Instance.Spawn();
        flow.SetContent(challengeConfig);
        
        FlowManager.Instance.AddFlow(flow);
        
        SingletonBehaviour<AudioManager>.Instance.PlaySound("challengeFlow.mp3", false);
    }

    public void SetContent(ChallengeConfig challengeConfig)
    {
        if (challengeConfig == null)
            return;

        // Monster id 0 marks an entire challenge, which shows the entire panel with its weight
        // text. Any other id shows that monster's portrait and the normal text instead.
        bool isEntire = challengeConfig.monster_id == 0;
        c_panel_entire_challenge.gameObject.SetActiveIfNeeded(isEntire);
        c_panel_normal_challenge.gameObject.SetActiveIfNeeded(!isEntire);

        if (isEntire)
        {
            c_text_entire_challenge_info.text = Lang.Get("ENTIRE_CHALLENGE_COMPLETE_LABEL", "{weight}", challengeConfig.weight);
        }
        else
        {
            c_image_monster_portrait.sprite = Singleton<MonsterPortraitManager>.Instance.GetRectPortrait(challengeConfig.monster_id, true);
            c_text_normal_challenge_info.text = Lang.Get("BREAKTHROUGH_PASSIVE_ITEM", "{weight}", challengeConfig.weight);
        }

        var buffTypeConfig = BuffTypeConfig.Get(challengeConfig.buff_type);
        c_text_buff_type.text = buffTypeConfig.desc;
        // The value text is the buff type's operator string followed directly by buff_value.
        c_text_buff_value.text = $"{buffTypeConfig.desc_operator}{challengeConfig.buff_value}";
    }
}
