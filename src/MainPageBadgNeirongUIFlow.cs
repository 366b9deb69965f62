/*
 * Pooled badge popup: Show spawns one from MainPageBadgNeirongPool, fills it from a BadgeConfig
 * and adds it to FlowManager. OnHide returns it to the pool and restores the saved local position.
 * It then flies its icon to the main scene's badge tab, playing a particle effect on arrival.
 */
using Belsaro;
using UIBinderGenerator;
using UnityEngine;

public class MainPageBadgNeirongUIFlow : MainPageBadgNeirongUIFlowGen
{
    protected override void OnAwake()
    {
        base.OnAwake();

        // Each awakened instance registers its own GameObject as the pool's template.
        MainPageBadgNeirongPool.Instance.SetTemplatePrefab(gameObject);

        if (_localPosition == null)
        {
            _localPosition = transform.localPosition;
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    /// <summary>
    /// Static, so it is captured once from the first instance to awake and shared by all.
    /// </summary>
    static Vector3? _localPosition;
    protected override void OnHide()
    {
        base.OnHide();

        MainPageBadgNeirongPool.Instance.DespawnToHideLayer(this);

        if (_localPosition != null)
        {
            transform.localPosition = _localPosition.Value;
        }
        IconFlyManager.Instance.PlayFlyAnim(c_image_icon.transform, MainUIScene.Instance.tabToggleBadge.transform, 1.0f, () =>
        {
            var flyToTransform = MainUIScene.Instance.tabToggleBadge.transform;
            ParticleEffectManager.Instance.PlayEffect(ParticleEffectName.shenqihuode_Effect_2, flyToTransform);
        });
    }

    public static void Show(BadgeConfig cfg)
    {
        var badgeNeiRongUI = MainPageBadgNeirongPool.Instance.Spawn();
        badgeNeiRongUI.SetContent(cfg);
        FlowManager.Instance.AddFlow(badgeNeiRongUI);
    }

    public void SetContent(BadgeConfig cfg)
    {
        c_text_name.text = cfg.name;
        // Expects an 'x' in output_intro: "Gold x5" splits into "Gold " and "5", shown as "x5";
        // without one, index 1 throws.
        var config_infoes = cfg.output_intro.Split('x');
        c_text_output_intro.text = config_infoes[0];
        c_text_output_value.text = "x" + config_infoes[1];
        c_image_icon.sprite = BadgeItemIconManager.Instance.GetIcon(cfg.id);
    }
}
