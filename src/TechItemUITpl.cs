/*
 * One row of the tech list: it shows a tech's description, price and icon, and greys out its buy
 * button when the player cannot afford it. InitView caches the config, a reduced buff type and the
 * price, and MainPageTechUITpl calls UpdateUnlockButtonState on money changes. Clicking buy plays
 * feedback and unlocks the tech through TechUtils inside the click effect's callback.
 */
using Belsaro;
using UnityEngine;
using UnityEngine.UI;

public class TechItemUITpl : UIBinderGenerator.TechItemUITplGen
{
    private static UnityEngine.Color PRICE_COLOR_ENOUGH = new UnityEngine.Color(0.42f, 0.39f, 0.33f);
    private static UnityEngine.Color PRICE_COLOR_NOT_ENOUGH = new UnityEngine.Color(0.82f, 0.29f, 0.29f);
    private int _buffType = -1;
    private MoneyTechConfig _config;
    private BigNumber _price;

    protected override void OnAwake()
    {
        base.OnAwake();
        // Each awakened row registers itself as the pool's template, so the pool has something to
        // clone once any row exists.
        TechItemPool.Instance.SetTemplatePrefab(gameObject);
    }

    public void InitView(MoneyTechConfig cfg)
    {
        // Passing the config already shown skips the rebuild, so text and cached price are left as
        // they were.
        if (_config == cfg)
        {
            return;
        }

        _config = cfg;
        if (_config == null)
        {
            return;
        }

        // Mod 400 folds the 401 to 410 range onto 1 to 10 (405 becomes 5) and leaves every other
        // type unchanged, for example 305 or 100.
        _buffType = _config.buff_type % 400;
        // The price is cached here, including any history discount, and reused by every later
        // affordability check.
        _price = TechUtils.GetTechPrice(_config);
        UpdateView();
    }

    public void UpdateView()
    {
        if (_config == null)
        {
            return;
        }
        bool enough = UserUtils.IsMoneyEnough(_price);
        

        var buffTypeConfig = BuffTypeConfig.Get(_buffType);
        c_image_bg_normal.enabled = true;
        c_image_bg_disable.enabled = false;

        //文本效果
        c_text_desc_part1.text = buffTypeConfig.desc_part1;
        c_text_desc_part2.text = BuffTypeUtils.GetFullDescriptionPart2(buffTypeConfig, _config.buff_value_show);
        c_text_price.text = _price.ToLocalizedString();
        c_image_monster_icon.sprite = MainPageTechUITpl.Instance.GetTechIcon(_buffType);

        UpdateUnlockButtonState(enough);
    }

    /// <summary>
    /// Re-checks money against the cached price, updates the button and returns the result, which
    /// the page uses for the one-key button.
    /// </summary>
    public bool UpdateUnlockButtonState()
    {
        bool enough = UserUtils.IsMoneyEnough(_price);
        UpdateUnlockButtonState(enough);
        return enough;
    }

    public void UpdateUnlockButtonState(bool moneyEnough)
    {
        c_button_buy.interactable = moneyEnough;
        c_image_buy_disabled.enabled = !moneyEnough;
    }

    protected override void _OnClickButton_buy()
    {
        SingletonBehaviour<AudioManager>.Instance.PlaySound("tech.mp3");
        MainUIScene.Instance.total_output_anim.Play("total_output");

        ParticleEffectManager.Instance.PlayEffect(
            ParticleEffectName.dianji_Effect,
            c_button_buy.transform,
            () =>
            {
                // The unlock runs in the effect callback, and UnlockTech re-checks money and
                // whether the tech is already unlocked, so repeated clicks before the callback
                // cannot pay twice.
                TechUtils.UnlockTech(_config);
            }
        );
    }
}
