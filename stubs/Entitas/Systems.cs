// Stand-in for the Entitas ECS library (not the real one): systems, only what this game calls.
using System.Collections.Generic;

namespace Entitas {

    /// <summary>
    /// ReactiveSystem here lacks the Activate, Deactivate and Clear that Entitas gives it, so its
    /// collection cannot be paused. The entities handed to Execute(list) are not retained around
    /// the call as Entitas does.
    /// </summary>
    public interface ISystem { }

    public interface IInitializeSystem : ISystem {
        void Initialize();
    }

    public interface IExecuteSystem : ISystem {
        void Execute();
    }

    public interface ICleanupSystem : ISystem {
        void Cleanup();
    }

    public interface ITearDownSystem : ISystem {
        void TearDown();
    }

    // Collects from construction on; each Execute() hands the collected entities that pass Filter
    // to Execute(list), once each, and clears the collector first.
    public abstract class ReactiveSystem<TEntity> : IExecuteSystem where TEntity : Entity {

        readonly ICollector<TEntity> _collector;
        readonly List<TEntity> _buffer = new List<TEntity>();

        protected ReactiveSystem(IContext<TEntity> context) {
            _collector = GetTrigger(context);
        }

        protected abstract ICollector<TEntity> GetTrigger(IContext<TEntity> context);

        protected abstract bool Filter(TEntity entity);

        protected abstract void Execute(List<TEntity> entities);

        public void Execute() {
            if (_collector.count == 0) {
                return;
            }
            _buffer.Clear();
            foreach (var entity in _collector.collectedEntities) {
                if (Filter(entity)) {
                    _buffer.Add(entity);
                }
            }
            _collector.ClearCollectedEntities();
            if (_buffer.Count != 0) {
                Execute(_buffer);
                _buffer.Clear();
            }
        }
    }

    public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem {

        readonly List<IInitializeSystem> _initializeSystems = new List<IInitializeSystem>();
        readonly List<IExecuteSystem> _executeSystems = new List<IExecuteSystem>();
        readonly List<ICleanupSystem> _cleanupSystems = new List<ICleanupSystem>();
        readonly List<ITearDownSystem> _tearDownSystems = new List<ITearDownSystem>();

        public Systems Add(ISystem system) {
            if (system is IInitializeSystem initializeSystem) _initializeSystems.Add(initializeSystem);
            if (system is IExecuteSystem executeSystem) _executeSystems.Add(executeSystem);
            if (system is ICleanupSystem cleanupSystem) _cleanupSystems.Add(cleanupSystem);
            if (system is ITearDownSystem tearDownSystem) _tearDownSystems.Add(tearDownSystem);
            return this;
        }

        public void Initialize() {
            foreach (var system in _initializeSystems) system.Initialize();
        }

        public void Execute() {
            foreach (var system in _executeSystems) system.Execute();
        }

        public void Cleanup() {
            foreach (var system in _cleanupSystems) system.Cleanup();
        }

        public void TearDown() {
            foreach (var system in _tearDownSystems) system.TearDown();
        }
    }
}
