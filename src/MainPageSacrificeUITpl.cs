/*
 * Drives the main sacrifice page. While the page is shown, a scheduler callback refreshes the
 * countdown panel, the soul and multiplier summary, and either the projected gain or the money
 * still needed. The sacrifice button is enabled only when the cooldown has ended and historical
 * money meets the threshold. Ten monster slots are bound to item components once on awake and
 * refreshed on each show. Clicking sacrifice opens the confirm dialog and subscribes to the
 * completion event. When that event fires, an animation and particle effect play and a shared flag
 * suspends the refresh. The result dialog opens when the effect finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Belsaro;
using System;

public class MainPageSacrificeUITpl : UIBinderGenerator.MainPageSacrificeUITplGen
{
    /// <summary>
    /// Slot number (1 to 10) to the item component on that slot; the key is also passed to
    /// SetContent as the monster id.
    /// </summary>
    private Dictionary<int, SacrificeMonsterItemUITpl> _monsterItemMap = new Dictionary<int, SacrificeMonsterItemUITpl>();
    private double _speedCostPerMin;

    /// <summary>
    /// The same key must be used to register in OnShow and to unregister in OnHide, otherwise the
    /// callback keeps running after the page hides.
    /// </summary>
    const string SacrificeSchedulerKey_UpdateContentView = "SacrificeSchedulerKey_UpdateContentView";
    
    /// <summary>
    /// Set in OnAwake and cleared in OnDestroy, so it is null before awake and after destruction.
    /// </summary>
    public static MainPageSacrificeUITpl Instance { get; private set; }

    Transform _effect;
    /// <summary>
    /// True while the sacrifice effect plays. UpdateContentView returns early while it is set, so
    /// the button and glow are not refreshed mid-animation, and PlaySacrificeEffect uses it to
    /// ignore repeat triggers.
    /// </summary>
    bool _particle_showed;
    Animator _panel_monster_animator;

    protected override void OnAwake()
    {
        base.OnAwake();

        Instance = this;

        BindMonsterItems();

        // Glow under the bottom panel, toggled with canSacrifice; UpdateContentView dereferences
        // it on every refresh, so the child must exist.
        _effect = c_panel_bottom.Find("Effect");
        _panel_monster_animator = c_panel_monsters.GetComponent<Animator>();
    }

    protected override void OnDestroy()
    {
        Instance = null;

        base.OnDestroy();
    }

    protected override void OnShow()
    {
        base.OnShow();

        // Refresh immediately, so the view is correct before the first scheduled tick.
        UpdateContentView();
        UpdateMonsterItems();

        // Registered on every show and removed in OnHide, so the refresh runs only while the page
        // is visible.
        SingletonBehaviour<Scheduler>.Instance.RegisterSecond(SacrificeSchedulerKey_UpdateContentView, UpdateContentView);

        Singleton<GuideManager>.Instance.StartSacrificeGuideIfNeeded();

        // Reset on every show, so an effect from an earlier visit cannot leave the refresh
        // suspended.
        _particle_showed = false;
    }

    protected override void OnHide()
    {
        base.OnHide();

        SingletonBehaviour<Scheduler>.Instance.Unregister(SacrificeSchedulerKey_UpdateContentView);
    }

    private void BindMonsterItems()
    {
        // Clearing first leaves the map holding exactly these ten slots.
        _monsterItemMap.Clear();

        _monsterItemMap[1] = c_monsteritem_1.gameObject.AddComponentIfNeeded<SacrificeMonsterItemUITpl>();
        _monsterItemMap[2] = c_monsteritem_2.gameObject.AddComponentIfNeeded<SacrificeMonsterItemUITpl>();
        _monsterItemMap[3] = c_monsteritem_3.gameObject.AddComponentIfNeeded<SacrificeMonsterItemUITpl>();
        _monsterItemMap[4] = c_monsteritem_4.gameObject.AddComponentIfNeeded<SacrificeMonsterItemUITpl>();
        _monsterItemMap[5] = c_monsteritem_5.gameObject.AddComponentIfNeeded<SacrificeMonsterItemUITpl>();
        _monsterItemMap[6] = c_monsteritem_6.gameObject.AddComponentIfNeeded<SacrificeMonsterItemUITpl>();
        _monsterItemMap[7] = c_monsteritem_7.gameObject.AddComponentIfNeeded<SacrificeMonsterItemUITpl>();
        _monsterItemMap[8] = c_monsteritem_8.gameObject.AddComponentIfNeeded<SacrificeMonsterItemUITpl>();
        _monsterItemMap[9] = c_monsteritem_9.gameObject.AddComponentIfNeeded<SacrificeMonsterItemUITpl>();
        _monsterItemMap[10] = c_monsteritem_10.gameObject.AddComponentIfNeeded<SacrificeMonsterItemUITpl>();
    }

    void UpdateContentView()
    {
        if (_particle_showed)
        {
            return;
        }

        // Both calls are separate statements rather than a short-circuit &&, so the info panel
        // updates even when the cooldown has not passed.
        bool timePassed = UpdateCircleView();
        bool enoughMoney = UpdateInfoView();

        // Example: cooldown at 0 but money short gives false, so the button is not interactable,
        // the disabled overlay is shown and the glow is hidden.
        bool canSacrifice = timePassed && enoughMoney;
        c_button_do_sacrifice.interactable = canSacrifice;
        c_image_do_sacrifice_disabled.enabled = !canSacrifice;
        _effect.gameObject.SetActive(canSacrifice);
    }

    void UpdateMonsterItems()
    {
        foreach (var pair in _monsterItemMap)
        {
            pair.Value.SetContent(pair.Key);
        }
    }

    private bool UpdateCircleView()
    {
        SacrificeInfoComponent sacrificeInfo = SacrificeUtils.GetSacrificeInfo();

        double nextTimeRemains = SacrificeUtils.GetNextTimeRemains();
        // GetNextTimeRemains clamps at 0, so 0 means the cooldown has ended.
        bool timePassed = (nextTimeRemains <= 0);

        //预备模式
        if (timePassed)
        {
            GameObjectEx.SetActiveIfNeeded(c_panel_time_preparing.gameObject, false);
        }
        else
        {
            //计算中模式
            //时间倒计时
            GameObjectEx.SetActiveIfNeeded(c_panel_time_preparing.gameObject, true);

            // The cast truncates, so 59.9 seconds remaining displays as 59.
            string nextTimeString = Utils.FormatSecondsToHHNNSS((int)nextTimeRemains, false);
            c_text_time_preparing.text = nextTimeString;

            //按钮 分广告和花钱加速两个按钮 每天加速一次广告免费加速否则需钻石加速
            bool showSpeedupAd = sacrificeInfo.todaySpeedUpTimes <= 0;
            GameObjectEx.SetActiveIfNeeded(c_button_speedup_ad.gameObject, showSpeedupAd);
            GameObjectEx.SetActiveIfNeeded(c_button_speedup_diamond.gameObject, !showSpeedupAd);
        }

        return timePassed;
    }

    bool UpdateInfoView()
    {
        GameEntity userEntity = UserUtils.userEntity;
        BigNumber normalSoul = UserUtils.GetNormalSoul();
        BigNumber superSoul = UserUtils.GetSuperSoul();
        double soulRate = UserUtils.GetSoulRate();

        // Multiplier is 1 + (normal + super) × (soulRate + base).
        BigNumber currentSoulMultiplier = SacrificeUtils.CalcSacrificeMultiplier(normalSoul, superSoul, soulRate);

        SacrificeInfoComponent sacrificeInfo = SacrificeUtils.GetSacrificeInfo();

        double nextTimeRemains = SacrificeUtils.GetNextTimeRemains();

        BigNumber sacrificeNeedCount;
        // The first sacrifice uses a fixed threshold from GameConst; later ones derive it from
        // current normal soul.
        if (sacrificeInfo.times == 0)
        {
            sacrificeNeedCount = new BigNumber(GameConst.FIRST_HEAVEN_COUNT, GameConst.FIRST_HEAVEN_UNIT);
        }
        else
        {
            sacrificeNeedCount = SacrificeUtils.CalcHistoryMoneyNeededForSacrifice();
        }

        //理论魔晶
        BigNumber historyMoney = UserUtils.GetHistoryMoney(); //真实历史魔晶
        // The check uses lifetime historical money, not the current balance.
        bool enoughMoney = UserUtils.IsHistoryMoneyEnough(sacrificeNeedCount); //魔晶足够

        c_text_current_soul.text = (normalSoul + superSoul).ToLocalizedString();
        c_text_current_multiplier.text = "x" + currentSoulMultiplier.ToLocalizedString();

        if (enoughMoney)
        {
            GameObjectEx.SetActiveIfNeeded(c_panel_info_next_sufficient.gameObject, true);
            GameObjectEx.SetActiveIfNeeded(c_panel_info_next_insufficient.gameObject, false);

            BigNumber soulNumberTotal = SacrificeUtils.CalcSoulNumberTotal();
            // Gain is the total soul the historical money supports minus the normal soul already
            // held.
            BigNumber sacrificeGet = soulNumberTotal - normalSoul;
            c_text_next_soul_get.text = sacrificeGet.ToLocalizedString();
            // Shown as a ratio of the new multiplier to the current one. Example: with rate + base
            // = 0.1, normal 20 and super 0, the current multiplier is 3; a total of 50 gives 6, so
            // the ratio is 2.
            BigNumber difMultiplier = SacrificeUtils.CalcSacrificeMultiplier(soulNumberTotal, superSoul, soulRate) / currentSoulMultiplier;
            c_text_next_soul_multiplier.text = Lang.Get("SACRIFICE_NEXT_MULTIPLIER", "{multiplier}", difMultiplier.ToLocalizedString());
        }
        else
        {
            GameObjectEx.SetActiveIfNeeded(c_panel_info_next_sufficient.gameObject, false);
            GameObjectEx.SetActiveIfNeeded(c_panel_info_next_insufficient.gameObject, true);

            BigNumber moneyNeedCount = sacrificeNeedCount - historyMoney;

            // A negative shortfall is shown as 0.
            if (moneyNeedCount.num < 0)
            {
                moneyNeedCount = BigNumber.zero;
            }

            BigNumber moneyOutputSpeed = UserUtils.GetTotalOutputSpeed();

            // Seconds to reach the threshold at the current output rate. Example: 600 still needed
            // at 10 per second gives 60.
            double sacrificeNeedsSecond = (moneyNeedCount / moneyOutputSpeed).ToDouble();

            string timeLabelString;
            string timeRemainingString;
            // 1440 × 60 = 86,400 seconds, one day. Beyond that, the label switches to the current
            // output speed instead of a countdown.
            if (sacrificeNeedsSecond > 1440 * 60)
            {
                timeLabelString = Lang.Get("SACRIFICE_CURRENT_SPEED");
                timeRemainingString = moneyOutputSpeed.ToLocalizedString() + "/" + Lang.Get("SECOND");
            }
            else
            {
                timeLabelString = Lang.Get("SACRIFICE_TIME_REMAINING");
                // Rounded up through float, so 60.2 seconds shows as 61.
                timeRemainingString = Lang.Get("NUM_ABOUT") + Utils.FormatSecondsToHHNNSS(Mathf.CeilToInt(Convert.ToSingle(sacrificeNeedsSecond)), false);
            }

            c_text_next_money_estimated_time_label.text = timeLabelString;
            c_text_next_money_need.text = moneyNeedCount.ToLocalizedString();
            c_text_next_money_estimated_time.text = timeRemainingString;
        }

        return enoughMoney;
    }

    protected override void _OnClickButton_do_sacrifice()
    {
        // Only opens the confirm dialog; the sacrifice itself is started from there.
        PopUpManager.Instance.AddPopUp(SacrificeConfirmUIDialog.Instance, false, null, true);

        // Subscribed on click, so the effect plays when SacrificeUtils raises SACRIFICE_COMPLETE,
        // whether the sacrifice ran locally or on the server.
        Singleton<ClientEventManager>.Instance.Attach("SACRIFICE_COMPLETE", PlaySacrificeEffect, true);
    }

    protected override void _OnClickButton_speedup_diamond()
    {
        base._OnClickButton_speedup_diamond();

        PopUpManager.Instance.AddPopUp(SacrificeSpeedUpConfirmUIDialog.Instance, false, null, true);
    }


    protected override void _OnClickButton_speedup_ad()
    {
        base._OnClickButton_speedup_ad();

        // The ad and the request that follows are handled in SacrificeUtils; the next scheduled
        // refresh picks up the new cooldown.
        SacrificeUtils.WatchAdForSpeedUp();
    }

    void PlaySacrificeEffect(object data)
    {
        // Guards against the completion event arriving again while the effect is already running.
        if (_particle_showed)
        {
            return;
        }
        _particle_showed = true;

        SingletonBehaviour<AudioManager>.Instance.PlaySound("sacrifice.mp3");

        _panel_monster_animator.Play("juexing_2_01");

        foreach (var pair in _monsterItemMap)
        {
            pair.Value.PlayEffect();
        }

        // The completion callback clears the flag so refreshing resumes, then opens the result
        // dialog. That dialog reads the soul snapshot stored by the confirm dialog.
        Singleton<ParticleEffectManager>.Instance.PlayEffect(ParticleEffectName.juexing_Effect, c_mount_bg_effect, () =>
        {
            _particle_showed = false;

            PopUpManager.Instance.AddPopUp(SacrificeResultUIDialog.Instance, false, null, true);
        });
    }
}
