// Stand-in for the Entitas ECS library (not the real one): entities and their components,
// only what this game calls.
using System;

namespace Entitas {

    public interface IComponent { }

    public interface IEntity { }

    // Entitas counts who holds an entity. The game only names these in its context constructors
    // and never retains or releases an entity, so the stand-in keeps no counts.
    public interface IAERC { }

    public sealed class SafeAERC : IAERC {
        public SafeAERC(IEntity entity) { }
    }

    public class Entity : IEntity {

        IComponent[] _components;
        // Set by the owning context (index, previous, current); null once the entity is destroyed.
        Action<Entity, int, IComponent, IComponent> _changed;
        Action<Entity> _destroyed;

        internal void Initialize(int totalComponents, Action<Entity, int, IComponent, IComponent> changed, Action<Entity> destroyed) {
            _components = new IComponent[totalComponents];
            _changed = changed;
            _destroyed = destroyed;
        }

        public bool HasComponent(int index) {
            return _components[index] != null;
        }

        public IComponent GetComponent(int index) {
            if (!HasComponent(index)) {
                throw new EntitasException("Cannot get component at index " + index + " from " + this + "!",
                    "You should check if an entity has the component before getting it.");
            }
            return _components[index];
        }

        public void AddComponent(int index, IComponent component) {
            if (HasComponent(index)) {
                throw new EntitasException("Cannot add component at index " + index + " to " + this + "!",
                    "You should check if an entity already has the component before adding it or use entity.ReplaceComponent().");
            }
            Set(index, component);
        }

        // Adds the component when absent; otherwise always reported as a replacement, even of the same value.
        public void ReplaceComponent(int index, IComponent component) {
            Set(index, component);
        }

        public void RemoveComponent(int index) {
            if (!HasComponent(index)) {
                throw new EntitasException("Cannot remove component at index " + index + " from " + this + "!",
                    "You should check if an entity has the component before removing it.");
            }
            Set(index, null);
        }

        // Removes every component (groups and indices see each removal), then leaves the context.
        public void Destroy() {
            CheckEnabled();
            for (var i = 0; i < _components.Length; i++) {
                if (_components[i] != null) {
                    Set(i, null);
                }
            }
            var destroyed = _destroyed;
            _changed = null;
            _destroyed = null;
            destroyed(this);
        }

        void Set(int index, IComponent component) {
            CheckEnabled();
            var previous = _components[index];
            _components[index] = component;
            _changed(this, index, previous, component);
        }

        void CheckEnabled() {
            if (_changed == null) {
                throw new EntitasException("Cannot modify " + this + "!", "The entity was destroyed.");
            }
        }
    }
}
