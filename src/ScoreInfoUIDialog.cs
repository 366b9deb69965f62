/*
 * Dialog that fills in the player's rank label, score and diamond count each time it is shown, and
 * closes itself from its close button.
 */
using System;
using Belsaro;
using UnityEngine;

public class ScoreInfoUIDialog : UIBinderGenerator.ScoreInfoUIDialogGen
{
    public static ScoreInfoUIDialog Instance { get; private set; }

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

        UpdateContent();
    }

    protected override void _OnClickButton_close()
    {
        base._OnClickButton_close();

        CloseDialog();
    }

    void UpdateContent()
    {
        var userRankLevelConfig = UserUtils.GetCurrentLevel();
        if (userRankLevelConfig == null) return;

        // The big level selects a localized name by key, and the small level number is appended
        // straight after it.
        c_text_user_level.text = Lang.Get("PPX_HEAVEN_" + userRankLevelConfig.big_level) + userRankLevelConfig.small_level;

        // The score is floored before display, so 12.9 shows as 12.
        var score = (int)Math.Floor(UserUtils.GetScore());
        c_text_score.text = score.ToString();
        c_text_diamond.text = UserUtils.userEntity.diamond.value.ToString();
    }
}
