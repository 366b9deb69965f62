/*
 * Calls actions by key on a timer, ticked in Update with the frame's deltaTime. The first call
 * comes after delay (or after interval when delay is 0), later ones every interval. An interval of
 * 0 takes the delay as the period, so (0, repeat 0, 2) calls every 2 s; with both 0 the action runs
 * every frame. repeat 0 repeats forever, n > 0 stops after n calls. Creating a key again replaces
 * its timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belsaro
{
    public class Scheduler : SingletonBehaviour<Scheduler>
    {
        private class Item
        {
            public Action action;
            public float interval;
            public int repeat;
            public float wait;
            public float elapsed;
        }

        private readonly Dictionary<string, Item> _items = new Dictionary<string, Item>();

        public void CreateScheduler(string key, Action action, float interval, int repeat = 0, float delay = 0f)
        {
            if (interval <= 0f)
                interval = delay;
            _items[key] = new Item
            {
                action = action,
                interval = interval,
                repeat = repeat,
                wait = delay > 0f ? delay : interval,
            };
        }

        /// <summary>
        /// Calls the action once a second, the first time a second from now.
        /// </summary>
        public void RegisterSecond(string key, Action action)
        {
            CreateScheduler(key, action, 1f);
        }

        public void Unregister(string key)
        {
            _items.Remove(key);
        }

        public void Remove(string key)
        {
            _items.Remove(key);
        }

        private void Update()
        {
            float delta = Time.deltaTime;
            foreach (var pair in new List<KeyValuePair<string, Item>>(_items))
            {
                Item item = pair.Value;
                // An earlier action this frame may have removed or replaced this timer.
                if (!_items.TryGetValue(pair.Key, out var current) || current != item)
                    continue;

                item.elapsed += delta;
                if (item.elapsed < item.wait)
                    continue;

                item.elapsed -= item.wait;
                item.wait = item.interval;
                if (item.elapsed >= item.wait)
                    item.elapsed = 0f;
                if (item.repeat > 0 && --item.repeat == 0)
                    _items.Remove(pair.Key);
                item.action();
            }
        }
    }
}
