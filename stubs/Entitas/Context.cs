// Stand-in for the Entitas ECS library (not the real one): contexts, only what this game calls.
using System;
using System.Collections.Generic;

namespace Entitas {

    /// <summary>
    /// Unlike Entitas, entities are neither pooled nor retained here, and the context raises no
    /// events for a created entity, a destroyed entity or a new group. Groups learn of changes only
    /// through the callbacks the context hands each new entity.
    /// </summary>
    public interface IContext {
        void Reset();
    }

    public interface IContext<TEntity> : IContext where TEntity : Entity {
        IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher);
    }

    public interface IContexts {
        IContext[] allContexts { get; }
    }

    public class ContextInfo {
        public readonly string name;

        public ContextInfo(string name, string[] componentNames, Type[] componentTypes) {
            this.name = name;
        }
    }

    public class EntitasException : Exception {
        public EntitasException(string message, string hint) : base(message + "\n" + hint) { }
    }

    public class Context<TEntity> : IContext<TEntity> where TEntity : Entity {

        readonly int _totalComponents;
        readonly string _name;
        readonly Func<TEntity> _entityFactory;
        readonly HashSet<TEntity> _entities = new HashSet<TEntity>();
        readonly Dictionary<IMatcher<TEntity>, Group<TEntity>> _groups = new Dictionary<IMatcher<TEntity>, Group<TEntity>>();
        readonly List<Group<TEntity>>[] _groupsForIndex;
        readonly Dictionary<string, IEntityIndex> _entityIndices = new Dictionary<string, IEntityIndex>();
        readonly Action<Entity, int, IComponent, IComponent> _onChanged;
        readonly Action<Entity> _onDestroyed;

        // startCreationIndex and aercFactory are accepted and unused: the game reads no creation index
        // and never retains an entity.
        public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo,
                Func<IEntity, IAERC> aercFactory, Func<TEntity> entityFactory) {
            _totalComponents = totalComponents;
            _name = contextInfo.name;
            _entityFactory = entityFactory;
            _groupsForIndex = new List<Group<TEntity>>[totalComponents];
            _onChanged = OnComponentChanged;
            _onDestroyed = entity => _entities.Remove((TEntity)entity);
        }

        public TEntity CreateEntity() {
            var entity = _entityFactory();
            entity.Initialize(_totalComponents, _onChanged, _onDestroyed);
            _entities.Add(entity);
            return entity;
        }

        // The same (equal) matcher always gives the same group.
        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher) {
            if (!_groups.TryGetValue(matcher, out var group)) {
                group = new Group<TEntity>(matcher);
                foreach (var entity in _entities) {
                    group.HandleEntitySilently(entity);
                }
                _groups.Add(matcher, group);
                foreach (var index in matcher.indices) {
                    (_groupsForIndex[index] ??= new List<Group<TEntity>>()).Add(group);
                }
            }
            return group;
        }

        public void AddEntityIndex(IEntityIndex entityIndex) {
            _entityIndices.Add(entityIndex.name, entityIndex);
        }

        public IEntityIndex GetEntityIndex(string name) {
            return _entityIndices[name];
        }

        // Destroys every entity.
        public void Reset() {
            foreach (var entity in new List<TEntity>(_entities)) {
                entity.Destroy();
            }
        }

        public override string ToString() {
            return _name;
        }

        void OnComponentChanged(Entity entity, int index, IComponent previous, IComponent current) {
            var groups = _groupsForIndex[index];
            if (groups == null) {
                return;
            }
            for (var i = 0; i < groups.Count; i++) {
                if (previous != null && current != null) {
                    groups[i].UpdateEntity((TEntity)entity, index, previous, current);
                } else {
                    // An add or a removal fires this group's event before the next group is
                    // updated. Entitas updates every group for the index first and fires their
                    // events afterwards.
                    groups[i].HandleEntity((TEntity)entity, index, current ?? previous);
                }
            }
        }
    }
}
