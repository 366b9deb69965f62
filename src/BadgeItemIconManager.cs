/*
 * Loads the badge sprite atlas synchronously once, when the singleton is built, and looks up badge
 * icons in it by id. A failed load is only logged.
 */
using Belsaro;
using UnityEngine;
using UnityEngine.U2D;
public class BadgeItemIconManager : Singleton<BadgeItemIconManager>
{
    SpriteAtlas _atlasBadgeItem;
    const string ATLAS_BADGE_ITEM_PATH = "Assets/BundleRes/Textures/UI/BadgeItem/atlas_BadgeItem.spriteatlas";
    const string BADGE_ITEM_NAME = "img_badge_item_";
    const string DARK = "_dark";
    public BadgeItemIconManager()
    {
        Load();
    }

    void Load()
    {
        _atlasBadgeItem = SingletonBehaviour<AssetManager>.Instance.loadSync<SpriteAtlas>(ATLAS_BADGE_ITEM_PATH, 0);
        if (!_atlasBadgeItem)
        {
            Debug.LogError($"[BadgeItemIconManager] Load failed.");
        }
    }

    public Sprite GetIcon(int _badge_id)
    {
        // Badge 7 maps to "img_badge_item_7", and the dark variant appends "_dark" to give
        // "img_badge_item_7_dark".
        string sprite_name = $"{BADGE_ITEM_NAME}{_badge_id}";
        return _atlasBadgeItem.GetSprite(sprite_name);
    }

    public Sprite GetIconDark(int _badge_id)
    {
        string sprite_name = $"{BADGE_ITEM_NAME}{_badge_id}{DARK}";
        return _atlasBadgeItem.GetSprite(sprite_name);
    }

}
