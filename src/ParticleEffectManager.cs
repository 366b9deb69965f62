/*
 * Builds one object pool per configured particle effect at construction and spawns effects from
 * those pools on request. For each config found among ids 1 to 45, it loads the prefab, adds a
 * ParticleEffect component, makes that instance the pool template and parks it under the hidden
 * layer. PlayEffect and GetEffectObject spawn from the pool matching the config id and start the
 * effect's timer, and the ParticleEffect despawns itself.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsaro;

public class ParticleEffectManager : Singleton<ParticleEffectManager>
{
    private const int EFFECT_ID_LIMIT = 46;

    Dictionary<int, GameObjectPool<ParticleEffect>> _particle_pool_dict = new Dictionary<int, GameObjectPool<ParticleEffect>>();
    public ParticleEffectManager()
    {
        // The loop stops before EFFECT_ID_LIMIT, so 45 is the highest id loaded.
        for (int i = 1; i < EFFECT_ID_LIMIT; i++)
        {
            EffectParamConfig cfg = EffectParamConfigManager.Instance.getConfig(i);
            if (cfg != null)
            {
                var go = GameObject.Instantiate(AssetManager.Instance.loadSync<GameObject>(cfg.prefabUrl, 0));
                go.AddComponentIfNeeded<ParticleEffect>();

                InitPool(cfg, go);
                go.transform.SetParent(LayerManager.getInstance().getLayer(LayerType.HIDE).transform, false);
            }
        }
    }

    void InitPool(EffectParamConfig cfg, GameObject go)
    {
        // A repeated config id keeps the first pool; the later instance is parented under the
        // hidden layer but becomes no template.
        if (!_particle_pool_dict.ContainsKey(cfg.id))
        {
            var pool = new GameObjectPool<ParticleEffect>(null);
            pool.SetTemplatePrefab(go);
            _particle_pool_dict.Add(cfg.id, pool);
        }
    }

    public void PlayEffect(ParticleEffectName effect_id, Transform parent, System.Action callback = null)
    {
        EffectParamConfig cfg = EffectParamConfigManager.Instance.getConfig((int)effect_id);
        // An unknown effect id or one without a pool returns without spawning, and the callback is
        // then never invoked.
        if (cfg == null)
        {
            return;
        }

        GameObjectPool<ParticleEffect> pool;
        if (!_particle_pool_dict.TryGetValue(cfg.id, out pool))
        {
            return;
        }

        // Switches the stop layer on; ParticleEffect switches it off at despawn only when
        // need_close_mask is also 1.
        if (cfg.need_mask == 1)
        {
            EventStopLayerManager.Instance.SwitchState(true);
        }

        var obj = pool.Spawn(parent);
        obj.Init(cfg, pool, callback);
    }

    public GameObject GetEffectObject(EffectParamConfig cfg)
    {
        GameObjectPool<ParticleEffect> pool;
        if (!_particle_pool_dict.TryGetValue(cfg.id, out pool))
        {
            return null;
        }

        // The effect is spawned without a parent and without a callback; it still despawns itself
        // when its duration ends.
        ParticleEffect obj = pool.Spawn(null);
        obj.Init(cfg, pool);
        return obj.gameObject;
    }
}
