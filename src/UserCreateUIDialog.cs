/*
 * Runs the new-player profile dialog. Each time it is shown, it builds the portrait toggles once,
 * turns one on at random and asks the server for a suggested name. Picking a portrait stores its
 * config through the OnPortraitSelected callback. Confirming posts the trimmed name and that
 * config's id; the reply updates the user's base info, shows an alert and closes the dialog.
 * Instance points at the live dialog only between OnAwake and OnDestroy.
 */
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

using UnityEngine;
using UnityEngine.UI;

using UIBinderGenerator;

using Belsaro;

public class UserCreateUIDialog : UserCreateUIDialogGen
{
    public static UserCreateUIDialog Instance { get; private set; }

    /// <summary>
    /// Holds one spawned selector item per PortraitConfig entry; it is filled once and reused on
    /// every later show.
    /// </summary>
    readonly List<UserPortraitSelectorUITpl> _listPortraits = new List<UserPortraitSelectorUITpl>();

    // MARK: - Lifecycle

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

        // The flag keeps repeated shows from spawning a second set of toggles.
        if (!_portraitSelectorInitialized)
        {
            InitPortraitSelector();
        }
        RandomlySelectPortrait();

        RequestRandomName();
    }

    /// <summary>
    /// 随机选择一个头像
    /// </summary>
    void RandomlySelectPortrait()
    {
        // The result is used to index _listPortraits, so the list must be non-empty here.
        var rd = MathUtil.random(0, _listPortraits.Count);

        _listPortraits[rd].setSelected();
    }

    // MARK: - Actions

    void RequestRandomName()
    {
        GameService.JsonPost("game/api/v1.0/user/get_user_random_name", null, OnGetRandomName);
    }

    void ConfirmCreating()
    {
        // Anonymous object sent as the JSON body with the fields userName and portraitId. It reads
        // _selectedPortrait, so a portrait must have been selected before confirm.
        var userinfo = new
        {
            userName = c_inputfield_name.text.Trim(),
            portraitId = _selectedPortrait.id
        };
        GameService.JsonPost("game/api/v1.0/user/set_userinfo", userinfo, OnCreateSuccessfully);
    }

    // MARK: - Item Binder
    bool _portraitSelectorInitialized;

    void InitPortraitSelector()
    {
        UserPortraitSelectorPool.Instance.Despawn(_listPortraits, null);

        // Creates one item per config in the dictionary's enumeration order. Each item is parented
        // to c_panel_portraits, which is also passed as their shared toggle group.
        foreach (var pair in PortraitConfig.ConfigMap)
        {
            var config = pair.Value;
            var item = UserPortraitSelectorPool.Instance.Spawn(c_panel_portraits.transform);

            item.Initialize(config, c_panel_portraits, OnPortraitSelected);

            _listPortraits.Add(item);
        }

        _portraitSelectorInitialized = true;
    }

    PortraitConfig _selectedPortrait;

    void OnPortraitSelected(PortraitConfig portraitConfig)
    {
        _selectedPortrait = portraitConfig;
    }

    // MARK: - Get Random Name

    void OnGetRandomName(JObject data)
    {
        var userName = "";

        // A reply with no "name" key leaves userName empty and falls into the blank-name branch
        // below.
        if (data.TryGetValue("name", out var token))
        {
            userName = (string)token;
        }

        // For a missing, empty or whitespace name the dialog shows an alert and leaves the input
        // field as it was.
        if (string.IsNullOrWhiteSpace(userName))
        {
            Prompt.AutoAlert(Lang.Get("USER_CREATE_NAME_OUT"));
            return;
        }

        c_inputfield_name.text = userName;
    }

    // MARK: - Do Creating

    void OnCreateSuccessfully(JObject data)
    {
        UserUtils.UpdateUserBaseInfoWithData(data);
        MainUIScene.Instance.UpdateNameView();

        Prompt.AutoAlert(Lang.Get("USER_CREATE_RESULT_SUCCESS"));

        CloseDialog();
    }

    // MARK: UI Callbacks

    #region UI_Callback

    protected override void _OnClickButton_name_random()
    {
        base._OnClickButton_name_random();

        RequestRandomName();
    }

    protected override void _OnClickButton_confirm()
    {
        base._OnClickButton_confirm();

        ConfirmCreating();
    }

    #endregion
}
