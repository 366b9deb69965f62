/*
 * Times one pooled particle effect. Init loads the duration and trigger time from its config, and
 * Update counts both down each frame. The callback fires once when the trigger time would cross
 * zero, and the object goes back to its pool when the duration runs out.
 */
using UnityEngine;
using Belsaro;

public class ParticleEffect : MonoBehaviour
{
    private float _left_time;
    private float _left_trigger_time;
    private ParticleSystem _particle;
    private EffectParamConfig _config;
    private GameObjectPool<ParticleEffect> _pool;
    private System.Action _callback;
    void Awake()
    {
    }

    private void Update()
    {
        if (_left_time <= 0f)
        {
            return;
        }
        // Checked before subtracting, so the callback runs on the frame that takes the trigger
        // time to zero or below; duration 2 and trigger 1 call back near 1 s and despawn near 2 s.
        // A trigger time of 0 or less never fires here, leaving the callback to DespawnSelf.
        if (_left_trigger_time > 0f && (_left_trigger_time - Time.deltaTime) <= 0f)
        {
            TriggerCallBack();
        }
        _left_time -= Time.deltaTime;
        _left_trigger_time -= Time.deltaTime;

        if (_left_time <= 0f)
        {
            DespawnSelf();
        }
    }

    public void Init(EffectParamConfig cfg, GameObjectPool<ParticleEffect> pool, System.Action callback = null)
    {
        _config = cfg;
        _pool = pool;
        _left_time = cfg.duration;
        _left_trigger_time = cfg.triggertime;
        _callback = callback;
    }

    private void DespawnSelf()
    {
        // Both fields are cleared after despawning, and nothing is done without them.
        if (_config == null || _pool == null)
        {
            return;
        }
        // Switches off the input mask that PlayEffect switched on, but only when the config asks
        // for both.
        if (_config.need_mask == 1 && _config.need_close_mask == 1)
        {
            EventStopLayerManager.Instance.SwitchState(false);
        }
        _callback?.Invoke();
        _pool.Despawn(this, null);
        _pool = null;
        _config = null;
        _callback = null;
    }

    private void TriggerCallBack()
    {
        _callback?.Invoke();
        // Cleared so that DespawnSelf does not run the callback a second time.
        _callback = null;
    }
}
