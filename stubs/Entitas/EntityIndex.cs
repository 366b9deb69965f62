// Stand-in for the Entitas ECS library (not the real one): entity indices, only what this game calls.
using System;
using System.Collections.Generic;

namespace Entitas {

    public interface IEntityIndex {
        string name { get; }
    }

    // One entity per key, kept up to date from the group's added and removed entities.
    // The game builds its index while the group is still empty.
    public class PrimaryEntityIndex<TEntity, TKey> : IEntityIndex where TEntity : Entity {

        readonly Dictionary<TKey, TEntity> _index = new Dictionary<TKey, TEntity>();

        public string name { get; }

        public PrimaryEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey) {
            this.name = name;
            group.OnEntityAdded += (g, entity, index, component) => _index.Add(getKey(entity, component), entity);
            group.OnEntityRemoved += (g, entity, index, component) => _index.Remove(getKey(entity, component));
        }

        // null when no entity has the key.
        public TEntity GetEntity(TKey key) {
            _index.TryGetValue(key, out var entity);
            return entity;
        }
    }
}
