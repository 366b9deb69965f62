/*
 * Loads a config table when the manager is made: each row becomes a V filled by FromRow, keyed by
 * its first column, and OnConfigLoaded runs for it; OnConfigAllLoaded runs once after the last row.
 * Subclass field initialisers run before this constructor, so the hooks may use them. ConfigMap
 * keeps the file order; a later row with the same key replaces the earlier one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Belsaro
{
    public class GameConfigManager<K, V> where V : IGameConfig, new()
    {
        public Dictionary<K, V> ConfigMap { get; private set; } = new Dictionary<K, V>();

        protected GameConfigManager(string tableName)
        {
            DataTable table = CSVService.getInstance().FetchRows(tableName, null);
            int count = table.getRowCount();
            for (int i = 0; i < count; ++i)
            {
                DataRow row = table.getDataRow(i);
                V config = new V();
                config.FromRow(row);
                K key = (K)Convert.ChangeType(row.getString(0).Trim(), typeof(K), CultureInfo.InvariantCulture);
                ConfigMap[key] = config;
                OnConfigLoaded(key, config);
            }
            OnConfigAllLoaded();
        }

        /// <summary>
        /// Returns null (the default of V) when no row has the key.
        /// </summary>
        public V GetConfig(K key)
        {
            ConfigMap.TryGetValue(key, out V config);
            return config;
        }

        public V getConfig(K key)
        {
            return GetConfig(key);
        }

        protected virtual void OnConfigLoaded(K key, V config)
        {
        }

        protected virtual void OnConfigAllLoaded()
        {
        }
    }
}
