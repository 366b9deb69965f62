/*
 * Side menu button template that holds a red dot, a description label and an optional Animator. It
 * plays a click sound and forwards icon clicks to a callback set by its owner.
 */
using System;
using Belsaro;
using UnityEngine;

public class SideMenuButtonUITpl : UIBinderGenerator.SideMenuButtonUITplGen
{
    Animator _animator;

    /// <summary>
    /// Receives this button as its argument, so one handler can serve several buttons; when it is
    /// null, a click only plays the sound.
    /// </summary>
    Action<SideMenuButtonUITpl> _clickAction;

    protected override void OnAwake()
    {
        base.OnAwake();
        _animator = GetComponent<Animator>();
    }

    public void SetClickAction(Action<SideMenuButtonUITpl> clickAction)
    {
        _clickAction = clickAction;
    }

    /// <summary>
    /// 设置红点是否显示
    /// </summary>
    /// <param name="show"></param>
    public void SetRedDotShow(bool show)
    {
        c_image_red_dot.enabled = show;
    }

    /// <summary>
    /// 设置按钮文本描述
    /// </summary>
    /// <param name="textContent"></param>
    public void SetDescText(string textContent)
    {
        c_text_desc.text = textContent;
    }
    /// <summary>
    /// 设置动效开启特效
    /// </summary>
    /// <param name="play"></param>
    public void SetAnimShakePlay(bool play)
    {
        if(play)
        {
            // The null-conditional skips playback when GetComponent found no Animator during
            // OnAwake.
            _animator?.Play("shake");
        }else
        {
            _animator?.Play("idle");
        }
    }


    protected override void _OnClickButton_icon()
    {
        AudioManager.Instance.PlaySound("click_btn_2.mp3");
        _clickAction?.Invoke(this);
    }
}
