/*
 * Plays an icon-fly animation. The constructor loads one prefab instance, makes it the template of
 * a pool and parks it under the hidden layer. PlayFlyAnim spawns a pooled IconFlyItem, copies the
 * source transform into it, starts its flight toward the target and plays a particle effect on it.
 */
using UnityEngine;
using Belsaro;

public class IconFlyManager : Singleton<IconFlyManager>
{
    GameObjectPool<IconFlyItem> _iconfly_pool;
    public IconFlyManager()
    {
        _iconfly_pool = new GameObjectPool<IconFlyItem>(null);
        var go = GameObject.Instantiate(AssetManager.Instance.loadSync("Assets/BundleRes/UIPrefabs/Badge/IconFlyItem.prefab", 0) as GameObject);
        go.AddComponentIfNeeded<IconFlyItem>();
        _iconfly_pool.SetTemplatePrefab(go);
        go.transform.SetParent(LayerManager.getInstance().getLayer(LayerType.HIDE).transform, false);
    }

    public void PlayFlyAnim(Transform source, Transform target, float time, System.Action callback = null)
    {
        var item = _iconfly_pool.Spawn(MainUIScene.Instance.Effect_view);
        // The source is cloned rather than moved, so the original stays in place while the copy
        // flies and is destroyed by IconFlyItem on arrival.
        var new_source = GameObject.Instantiate(source);
        new_source.SetParent(item.Image);
        new_source.localPosition = Vector3.zero;
        new_source.localScale = Vector3.one;
        // Init measures the path from this local position, so this assignment has to come before
        // the Init call.
        item.transform.localPosition = new Vector3(-100f, 100f, 0f);
        item.Init(time, source.position, target.position, _iconfly_pool, callback);

        ParticleEffectManager.Instance.PlayEffect(ParticleEffectName.shenqihuode_Effect_1, item.transform);
    }
}
