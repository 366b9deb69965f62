/*
 * Shows one monster in the entire-challenge view: its circular portrait in the locked or unlocked
 * variant, its current weight with unit, and whether that weight meets the target.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Belsaro;
using UIBinderGenerator;

//综合挑战-单体模板
public class EntireChallengeItemUITpl : EntireChallengeItemUITplGen
{
    public void SetContent(GameEntity monsterEntity, int targetWeight)
    {
        bool monsterUnlocked = MonsterUtils.IsUnlocked(monsterEntity);
        
        c_image_monster_portrait.sprite = Singleton<MonsterPortraitManager>.Instance.GetCirclePortrait(monsterEntity.monster.id, monsterUnlocked);

        int weight = monsterEntity.weight.value;
        c_text_monster_weight.text = weight + Lang.Get("WEIGHT_UNIT");

        // At or above the target the line image shows and the weight text uses one color; below it
        // the line hides and the text switches to the other color.
        if (weight >= targetWeight)
        {
            c_image_line.enabled = true;
            c_text_monster_weight.color = ColorUtil.ColorWithHex("524C55");
        }
        else
        {
            c_image_line.enabled = false;
            c_text_monster_weight.color = ColorUtil.ColorWithHex("CA2C2C");
        }
    }
}
