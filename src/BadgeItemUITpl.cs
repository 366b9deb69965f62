/*
 * Fills one pooled badge list entry from a BadgeConfig. On awake, each instance registers itself
 * as BadgeItemPool's template and gathers its four background images, indexed 0 to 3. UpdateView
 * first picks the background. It then shows either the unlocked badge, or the locked badge with
 * its unlock progress, and marks badges that are still new.
 */
using Belsaro;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class BadgeItemUITpl : UIBinderGenerator.BadgeItemUITplGen
{
    BadgeConfig _config;
    bool _is_collected;

    protected override void OnAwake()
    {
        base.OnAwake();
        BadgeItemPool.Instance.SetTemplatePrefab(this.gameObject);
        _bgs.Add(c_image_bg_0);
        _bgs.Add(c_image_bg_1);
        _bgs.Add(c_image_bg_2);
        _bgs.Add(c_image_bg_3);
    }

    public void UpdateView(BadgeConfig cfg, int index, bool is_empty_item = false)
    {
        UpdateBg(index);
        
        // An empty item hides both nodes. If a config is also passed, the collected check below
        // turns one of them back on.
        if (is_empty_item)
        {
            c_node_lock.gameObject.SetActive(false);
            c_node_unlock.gameObject.SetActive(false);
        }
        
        // With no config, the view stops after the background and node setup, leaving earlier
        // texts and sprites in place.
        if (null == cfg)
            return;
        
        _config = cfg;
        _is_collected = UserUtils.IsBadgeCollected(_config.id);

        c_text_output_intro_lock.text = _config.output_intro;
        c_text_output_intro_unlock.text = _config.output_intro;
        c_text_unlock_type_intro.text =
            _config.unlock_intro + "<color=#D04A4A>" + _config.output_intro + "</color>";
        
        c_text_intro.text = _config.intro;
        c_text_name.text = _config.name;
        
        c_image_lock_badge.sprite = BadgeItemIconManager.Instance.GetIconDark(_config.id);
        c_image_unlock_badge.sprite = BadgeItemIconManager.Instance.GetIcon(_config.id);
        if (_is_collected)
        {
            c_node_lock.gameObject.SetActive(false);
            c_node_unlock.gameObject.SetActive(true);
        }
        else
        {
            c_node_lock.gameObject.SetActive(true);
            c_node_unlock.gameObject.SetActive(false);
            BadgeUnlockParam param = UserUtils.GetBadgeUnlockProcess(_config);
            // Progress is only updated when an unlock process is returned; otherwise the previous
            // text and fill remain.
            if (param != null)
            {
                c_text_unlock_process.text = param.desc;
                c_imgae_process.fillAmount = param.process;
            }
            
        }
        c_image_new.gameObject.SetActiveIfNeeded(UserUtils.CheckBadgeIsNew(cfg));
    }

    void UpdateBg(int index)
    {
        foreach(Image img in _bgs)
        {
            img.enabled = false;
        }
        // Only an index inside the list lights a background; an index of 4 or -1 leaves all four
        // hidden.
        if (_bgs.Count > index && index >= 0)
        {
            _bgs[index].enabled = true;
        }
    }

    List<Image> _bgs = new List<Image>();
}

public class BadgeItemPool : Belsaro.GameObjectPool<BadgeItemUITpl>
{
    public static BadgeItemPool Instance { get; private set; } = new BadgeItemPool();
    public BadgeItemPool() : base(null)
    {

    }
}
