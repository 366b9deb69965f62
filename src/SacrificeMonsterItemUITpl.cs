/*
 * Represents one monster slot on the sacrifice page. SetContent looks up the monster by id, keeps
 * the entity and swaps the locked and unlocked pedestal and portrait images. PlayEffect spawns the
 * sacrifice particle effect on this slot's transform.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;

public class SacrificeMonsterItemUITpl : UIBinderGenerator.SacrificeMonsterItemUITplGen
{
    public GameEntity monsterEntity { get; private set; }

    public void SetContent(int monsterId)
    {
        monsterEntity = MonsterUtils.GetMonster(monsterId);

        bool unlocked = MonsterUtils.IsUnlocked(monsterEntity);
        c_image_ped_locked.enabled = !unlocked;
        c_image_ped_unlocked.enabled = unlocked;
        c_image_portrait_locked.enabled = !unlocked;
        c_image_portrait_unlocked.enabled = unlocked;
    }

    public void PlayEffect()
    {
        Singleton<ParticleEffectManager>.Instance.PlayEffect(ParticleEffectName.juexing_shenshou_Effect, transform, null);
    }
}
