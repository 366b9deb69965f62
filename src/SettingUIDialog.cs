/*
 * Settings dialog that shows the customer service text when opened and handles the music and sound
 * toggles. Each pair of on/off buttons maps to one helper, which swaps which button is visible and
 * sets the matching mute flag on AudioManager.
 */
using Belsaro;

public class SettingUIDialog : UIBinderGenerator.SettingUIDialogGen
{
    public static SettingUIDialog Instance { get; private set; }

    protected override void OnAwake()
    {
        base.OnAwake();
        Instance = this;
    }

    protected override void OnDestroy()
    {
        Instance = null;
        base.OnDestroy();
    }

    public override void OnShowDialog(object param = null)
    {
        base.OnShowDialog(param);

        c_label_customer.text = GameGlobal.customerServiceText;
    }

    public override void OnHideDialog()
    {
        base.OnHideDialog();
    }

    public override void CloseDialog()
    {
        base.CloseDialog();
    }

    protected override void _OnClickButton_close()
    {
        base._OnClickButton_close();
        CloseDialog();
    }

    protected override void _OnClickButton_in()
    {
        base._OnClickButton_in();

    }
    protected override void _OnClickButton_out()
    {
        base._OnClickButton_out();
 
    }
    //背景音乐开关
    protected override void _OnClickButton_bgmOn()
    {
        base._OnClickButton_bgmOn();

        _On_bgm(true);
    }
    protected override void _OnClickButton_bgmOff()
    {
        base._OnClickButton_bgmOff();

        _On_bgm(false);
    }

    /// <summary>
    /// With flag true, the music is muted, the off button is shown and the on button is hidden;
    /// false does the reverse, so exactly one of the pair is visible after each click.
    /// </summary>
    void _On_bgm(bool flag)
    {
        c_button_bgmoff.gameObject.SetActive(flag);
        c_button_bgmon.gameObject.SetActive(!flag);
        SingletonBehaviour<AudioManager>.Instance.MusicMuted = flag;
    }

    //音效开关
    protected override void _OnClickButton_effectOn()
    {
        base._OnClickButton_effectOn();

        _On_effect(true);
    }
    protected override void _OnClickButton_effectOff()
    {
        base._OnClickButton_effectOff();

        _On_effect(false);
    }
   
    /// <summary>
    /// Works like _On_bgm but for sound effects: flag true sets SoundMuted and leaves only the
    /// effect off button visible.
    /// </summary>
    void _On_effect(bool flag)
    {
        c_button_effectoff.gameObject.SetActive(flag);
        c_button_effecton.gameObject.SetActive(!flag);
        SingletonBehaviour<AudioManager>.Instance.SoundMuted = flag;
    }
}
