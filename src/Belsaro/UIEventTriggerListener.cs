/* 
 * 
 * UGUI事件触发监听组件
 *
 *
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

namespace Belsaro
{
    /// <summary>
    /// Derives from EventTrigger, so entries configured on the trigger still run.
    /// </summary>
    public class UIEventTriggerListener : EventTrigger 
    {
        
        /// <summary>
        /// Reuses an existing listener or adds one, so repeated calls never stack components.
        /// </summary>
        public static UIEventTriggerListener Get(GameObject go)
        {
            UIEventTriggerListener listener = go.GetComponent<UIEventTriggerListener>();
            if (listener == null) listener = go.AddComponent<UIEventTriggerListener>();
            return listener;
        }

        /// <summary>
        /// Calls the base first so PointerEnter entries still fire, then logs.
        /// </summary>
        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            Debug.Log("OnPointerEnter:" + eventData.pointerEnter + "=>" + gameObject.name);
        }
    }
    
}
