/*
 * Owns a click-catching layer on LayerType.STOP_EVENTS, built once from a prefab in the
 * constructor and shown or hidden through SwitchState. Once the layer has been clicked
 * STOP_LAYER_CLICK_TIMES times while shown, it hides itself.
 */
using Belsaro;
using UnityEngine;
using UnityEngine.UI;

public class EventStopLayerManager : Singleton<EventStopLayerManager>
{
    public const int STOP_LAYER_CLICK_TIMES = 20;
    
    private GameObject _event_stop_layer;
    private int _click_times;
    public EventStopLayerManager()
    {
        GameObject layer = UnityEngine.Object.Instantiate(SingletonBehaviour<AssetManager>.Instance.loadSync("Assets/BundleRes/UIPrefabs/Common/EventStopUI.prefab") as GameObject);
        Singleton<LayerManager>.Instance.addToLayer(layer.transform, LayerType.STOP_EVENTS);
        _event_stop_layer = layer;
        Button but = layer.GetComponent<Button>();
        but.onClick.AddListener(_OnClickLayer);
    }


    /// <summary>
    /// Every switch resets the click count, so the limit counts from the latest switch.
    /// </summary>
    public void SwitchState(bool is_on)
    {
        _event_stop_layer.SetActiveIfNeeded(is_on);
        _click_times = 0;
    }

    private void _OnClickLayer()
    {
        if (_click_times >= STOP_LAYER_CLICK_TIMES)
        {
            return;
        }
        _click_times++;

        if (_click_times >= STOP_LAYER_CLICK_TIMES)
        {
            SwitchState(false);
        }
    }
}
