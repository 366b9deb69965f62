/*
 * Shows the whole-roster challenge target in a dialog: the required weight, the buff it grants,
 * and one row per monster. Ten row components are attached on awake to fixed child objects and
 * stored under keys 1 to 10. Each show reads the next challenge and fills every row with its
 * monster and the target weight.
 */
using UnityEngine;
using System.Collections.Generic;
using Belsaro;

public class EntireChallengeUIDialog : UIBinderGenerator.EntireChallengeUIDialogGen {

    public static EntireChallengeUIDialog Instance { get; private set; }

    // 怪物挑战条目map
    readonly Dictionary<int, EntireChallengeItemUITpl> _itemMap = new Dictionary<int, EntireChallengeItemUITpl>();

    /// <summary>
    /// Binding happens on awake, so the map is filled before the first OnShowDialog reads it.
    /// </summary>
    protected override void OnAwake() {
        base.OnAwake();

        Instance = this;

        BindMonsterItems();
    }

    protected override void OnDestroy() {
        Instance = null;
        base.OnDestroy();
    }

    public override void OnShowDialog(object param = null) {
        base.OnShowDialog(param);
        UpdateView();
    }

    #region Innner Functions
    // BindView
    void BindMonsterItems() {
        _itemMap[1] = c_monster_info_1.gameObject.AddComponentIfNeeded<EntireChallengeItemUITpl>();
        _itemMap[2] = c_monster_info_2.gameObject.AddComponentIfNeeded<EntireChallengeItemUITpl>();
        _itemMap[3] = c_monster_info_3.gameObject.AddComponentIfNeeded<EntireChallengeItemUITpl>();
        _itemMap[4] = c_monster_info_4.gameObject.AddComponentIfNeeded<EntireChallengeItemUITpl>();
        _itemMap[5] = c_monster_info_5.gameObject.AddComponentIfNeeded<EntireChallengeItemUITpl>();
        _itemMap[6] = c_monster_info_6.gameObject.AddComponentIfNeeded<EntireChallengeItemUITpl>();
        _itemMap[7] = c_monster_info_7.gameObject.AddComponentIfNeeded<EntireChallengeItemUITpl>();
        _itemMap[8] = c_monster_info_8.gameObject.AddComponentIfNeeded<EntireChallengeItemUITpl>();
        _itemMap[9] = c_monster_info_9.gameObject.AddComponentIfNeeded<EntireChallengeItemUITpl>();
        _itemMap[10] = c_monster_info_10.gameObject.AddComponentIfNeeded<EntireChallengeItemUITpl>();
    }

    // 刷新视图
    void UpdateView() {
        var challenge = ChallengeUtils.GetMonsterNextChallenge(0);
        // With no next challenge the labels and rows keep whatever they showed before.
        if (challenge == null)
            return;

        // The {weight} token in the language string is paired with the challenge weight.
        c_text_challenge_info.text = Lang.Get("ENTIRE_CHALLENGE_TARGET", "{weight}", challenge.weight);
        c_text_challenge_buff_info.text = BuffTypeUtils.GetFullDescription(challenge.buff_type, challenge.buff_value.ToString());

        MonsterUtils.ForeachMonster(monster => {
            // Every monster id visited must be one of the keys 1 to 10 bound above, or the lookup
            // throws.
            _itemMap[monster.monster.id].SetContent(monster, challenge.weight);
        });
    }
    #endregion

    #region UI Actions

    protected override void _OnClickButton_close() {
        base._OnClickButton_close();
        CloseDialog();
    }

    #endregion
}
