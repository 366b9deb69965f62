/*
 * Sets up one monster's 2D display: a UI camera rendering into a render texture held by this
 * component, plus the monster's Spine object loaded under a mount point with its configured effect
 * attached. Initialize must come first, because monsterId reads through monsterEntity and both the
 * texture and the Spine depend on it. SetRenderingEnabled then switches the camera, the effect
 * mount and the Spine object together.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;

public class MonsterField2D : MonoBehaviour
{
    public RectTransform c_root;
    public Camera c_camera_ui;
    public Image c_image_field_bg;
    public RectTransform c_mount_field_effect;
    public RectTransform c_mount_monster_spine;

    MonsterSpine _monsterSpine;

    public GameEntity monsterEntity { get; private set; }

    public int monsterId
    {
        // Reads through monsterEntity, so it only works after Initialize has set the entity.
        get { return monsterEntity.monster.id; }
    }
    public RenderTexture renderTexture { get; private set; }
    public MonsterSpine monsterSpine
    {
        get { return _monsterSpine; }
    }

    public void Initialize(GameEntity monster)
    {
        monsterEntity = monster;
        AddTargetTextureForCamera();
        InitSpine();
    }
    public RenderTexture GetCameraTargetTexture()
    {
        return c_camera_ui?.targetTexture;
    }
    private void AddTargetTextureForCamera()
    {
        if (!c_camera_ui) return;
        // The texture is kept in renderTexture as well as on the camera, so OnDestroy and a later
        // re-initialization can release it.
        renderTexture?.Release();
        renderTexture = new RenderTexture(UIConst.MonsterField2DRenderingWidth, UIConst.MonsterField2DRenderingHeight, 24);
        c_camera_ui.targetTexture = renderTexture;
    }
    void OnDestroy()
    {
        renderTexture?.Release();
    }
    public void SetRenderingEnabled(bool enabled)
    {
        if (c_camera_ui.enabled != enabled)
        {
            c_camera_ui.enabled = enabled;
        }
        c_mount_field_effect.gameObject.SetActiveIfNeeded(enabled);
        monsterSpine?.gameObject.SetActiveIfNeeded(enabled);
    }

    void InitSpine()
    {
        // Any Spine from an earlier Initialize is destroyed before the new one loads, so
        // re-initializing does not stack objects.
        DestroySpine();
        _monsterSpine = MonsterSpineManager.Instance.LoadSpine(monsterId, c_mount_monster_spine, true);
        AddMonsterGeneralEffect();
    }
    void DestroySpine()
    {
        if (_monsterSpine)
        {
            MonsterSpineManager.DestroySpine(_monsterSpine);
            _monsterSpine = null;
        }
    }

    /// <summary>
    /// 增加寄灵固有的特效
    /// </summary>
    void AddMonsterGeneralEffect()
    {
        var effectId = MonsterDisplayConfig.Get(monsterId).effect;
        var cfg = EffectParamConfigManager.Instance.getConfig(effectId);
        // A missing effect config or a null effect object ends the method quietly and leaves the
        // Spine without its effect.
        if (cfg == null)
        {
            return;
        }

        GameObject spineFx = ParticleEffectManager.Instance.GetEffectObject(cfg);
        if (null == spineFx)
        {
            return;
        }

        _monsterSpine.AddEffect(spineFx);
    }
}
