/*
 * Keyed publish-subscribe hub: Attach registers callbacks, Update invokes each callback registered
 * for a key with one data object, and Detach removes one. A callback is stored at most once per
 * key. Callbacks attached with isOnce are removed after the dispatch that runs them.
 */
using System;
using System.Collections.Generic;
using Belsaro;

public sealed class ClientEventManager : Singleton<ClientEventManager>
{
    private class HandlerData
    {
        public Action<object> handler;
        public bool isOnce;
        public HandlerData(Action<object> handler, bool isOnce)
        {
            this.handler = handler;
            this.isOnce = isOnce;
        }
    }
    private readonly Dictionary<string, List<HandlerData>> _eventHandlerMap = new Dictionary<string, List<HandlerData>>();

    public void Update(string eventKey, object data = null)
    {
        if (!_eventHandlerMap.ContainsKey(eventKey))
        {
            return;
        }
        
        var handlers = _eventHandlerMap[eventKey];
        List<HandlerData> waitRemovedHandlers = new List<HandlerData>();
        // Iterates a snapshot so callbacks may attach or detach during dispatch; a callback
        // detached mid-dispatch still runs this time. An exception from a callback leaves Update
        // before the once-removal below.
        foreach (var h in handlers.ToArray())
        {
            if (h != null && h.handler != null)
            {
                h.handler(data);
                if(h.isOnce)
                {
                    waitRemovedHandlers.Add(h);
                }
            }
        }

        foreach (var h in waitRemovedHandlers)
        {
            handlers.Remove(h);
        }
    }

    public void Attach(string eventKey, Action<object> handler, bool isOnce = false)
    {
        List<HandlerData> list;
        if (!_eventHandlerMap.TryGetValue(eventKey, out list) || list == null)
        {
            _eventHandlerMap[eventKey] = list = new List<HandlerData>();
        }
        var handlerData = new HandlerData(handler, isOnce);
        AddHandlerDataToList(list, handlerData);
    }
    
    public void Detach(string eventKey, Action<object> handler)
    {
        if (!_eventHandlerMap.ContainsKey(eventKey))
        {
            return;
        }
        RemoveHandlerFromList(_eventHandlerMap[eventKey], handler);
    }

    private static void AddHandlerDataToList(List<HandlerData> list, HandlerData handlerData)
    {
        // Delegates compare by target and method, so attaching the same method of the same object
        // again only updates isOnce and adds no duplicate.
        var old = list.Find(hd => hd.handler == handlerData.handler);
        if (old != null)
        {
            old.isOnce = handlerData.isOnce;
            return;
        }

        list.Add(handlerData);
    }

    private static void RemoveHandlerFromList(List<HandlerData> list, Action<object> handler)
    {
        var old = list.Find(hd => hd.handler == handler);
        if (old != null)
        {
            list.Remove(old);
        }
    }
}
