// Stand-in for the Entitas ECS library (not the real one): groups, only what this game calls.
using System.Collections;
using System.Collections.Generic;

namespace Entitas {

    /// <summary>
    /// A group's membership follows its matcher as in Entitas. Unlike Entitas, GetEntities() copies
    /// into a new array on every call, where Entitas hands back one cached array until the group
    /// changes. There is also no OnEntityUpdated event.
    /// </summary>
    public delegate void GroupChanged<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        where TEntity : Entity;

    public interface IGroup<TEntity> : IEnumerable<TEntity> where TEntity : Entity {
        event GroupChanged<TEntity> OnEntityAdded;
        event GroupChanged<TEntity> OnEntityRemoved;
        int count { get; }
        TEntity[] GetEntities();
        List<TEntity> GetEntities(List<TEntity> buffer);
        TEntity GetSingleEntity();
    }

    public class Group<TEntity> : IGroup<TEntity> where TEntity : Entity {

        public event GroupChanged<TEntity> OnEntityAdded;
        public event GroupChanged<TEntity> OnEntityRemoved;

        readonly IMatcher<TEntity> _matcher;
        readonly HashSet<TEntity> _entities = new HashSet<TEntity>();

        public Group(IMatcher<TEntity> matcher) {
            _matcher = matcher;
        }

        public int count { get { return _entities.Count; } }

        // A snapshot: the caller may change or destroy entities while looping over it.
        public TEntity[] GetEntities() {
            var entities = new TEntity[_entities.Count];
            _entities.CopyTo(entities);
            return entities;
        }

        public List<TEntity> GetEntities(List<TEntity> buffer) {
            buffer.Clear();
            buffer.AddRange(_entities);
            return buffer;
        }

        // null when empty; throws when the group holds more than one entity.
        public TEntity GetSingleEntity() {
            if (_entities.Count > 1) {
                throw new EntitasException("Cannot get the single entity from " + this + "! Group contains " + _entities.Count + " entities.",
                    "Make sure a group will always have at most one entity when using GetSingleEntity().");
            }
            foreach (var entity in _entities) {
                return entity;
            }
            return null;
        }

        public IEnumerator<TEntity> GetEnumerator() {
            return _entities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        internal void HandleEntitySilently(TEntity entity) {
            if (_matcher.Matches(entity)) {
                _entities.Add(entity);
            }
        }

        internal void HandleEntity(TEntity entity, int index, IComponent component) {
            if (_matcher.Matches(entity)) {
                if (_entities.Add(entity)) {
                    OnEntityAdded?.Invoke(this, entity, index, component);
                }
            } else if (_entities.Remove(entity)) {
                OnEntityRemoved?.Invoke(this, entity, index, component);
            }
        }

        // A replaced component of a member: removed with the previous one, added with the new one.
        internal void UpdateEntity(TEntity entity, int index, IComponent previous, IComponent current) {
            if (_entities.Contains(entity)) {
                OnEntityRemoved?.Invoke(this, entity, index, previous);
                OnEntityAdded?.Invoke(this, entity, index, current);
            }
        }
    }
}
