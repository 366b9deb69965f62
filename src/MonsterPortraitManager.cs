/*
 * Loads the circle and rectangle portrait sprite atlases synchronously once, when the singleton is
 * built, and returns portrait sprites by monster id and lock state. Both getters take the sprite
 * name from the monster's display config and return null when no config exists.
 */
using Belsaro;
using UnityEngine;
using UnityEngine.U2D;

public class MonsterPortraitManager : Singleton<MonsterPortraitManager>
{
  private SpriteAtlas _atlasCircle;

  private SpriteAtlas _atlasRect;

  private const string ATLAS_CIRCLE_PATH = "Assets/BundleRes/Textures/UI/MonsterPortrait/Circle/atlas_MonsterPortrait_Circle.spriteatlas";

  private const string ATLAS_RECT_PATH = "Assets/BundleRes/Textures/UI/MonsterPortrait/Rect/atlas_MonsterPortrait_Rect.spriteatlas";

  public MonsterPortraitManager()
  {
    Load();
  }

  private void Load()
  {
    _atlasCircle = SingletonBehaviour<AssetManager>.Instance.loadSync<SpriteAtlas>(ATLAS_CIRCLE_PATH);
    _atlasRect = SingletonBehaviour<AssetManager>.Instance.loadSync<SpriteAtlas>(ATLAS_RECT_PATH);

    // A failed load is only logged, and either atlas field may stay empty.
    if (!_atlasCircle || !_atlasRect)
    {
      Debug.LogError("[MonsterPortraitManager] Load failed.");
    }
  }

  public Sprite GetCirclePortrait(int monsterId, bool unlocked)
  {
    var cfg = MonsterDisplayConfig.Get(monsterId);
    if(cfg == null)
    {
      return null;
    }

    // The locked and unlocked cases choose different sprite names from the same config entry.
    var spriteName = unlocked ? cfg.portrait_unlocked : cfg.portrait_locked;
    return _atlasCircle.GetSprite(spriteName);
  }

  public Sprite GetRectPortrait(int monsterId, bool unlocked)
  {
    var cfg = MonsterDisplayConfig.Get(monsterId);
    if(cfg == null)
    {
      return null;
    }

    var spriteName = unlocked ? cfg.portrait_unlocked : cfg.portrait_locked;
    return _atlasRect.GetSprite(spriteName);
  }
}
