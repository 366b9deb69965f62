// Stand-in for the Entitas ECS library (not the real one): collectors, only what this game calls.
using System.Collections.Generic;

namespace Entitas {

    public interface ICollector<TEntity> where TEntity : Entity {
        int count { get; }
        HashSet<TEntity> collectedEntities { get; }
        void ClearCollectedEntities();
    }

    // Collects each entity added to the group, which includes a replaced component of a member.
    public class Collector<TEntity> : ICollector<TEntity> where TEntity : Entity {

        public HashSet<TEntity> collectedEntities { get; } = new HashSet<TEntity>();

        public Collector(IGroup<TEntity> group) {
            group.OnEntityAdded += (g, entity, index, component) => collectedEntities.Add(entity);
        }

        public int count { get { return collectedEntities.Count; } }

        public void ClearCollectedEntities() {
            collectedEntities.Clear();
        }
    }

    // The game only triggers on Added, so a trigger carries just its matcher.
    public readonly struct TriggerOnEvent<TEntity> where TEntity : Entity {
        public readonly IMatcher<TEntity> matcher;

        public TriggerOnEvent(IMatcher<TEntity> matcher) {
            this.matcher = matcher;
        }
    }

    public static class TriggerOnEventMatcherExtension {
        public static TriggerOnEvent<TEntity> Added<TEntity>(this IMatcher<TEntity> matcher) where TEntity : Entity {
            return new TriggerOnEvent<TEntity>(matcher);
        }
    }

    public static class CollectorContextExtension {
        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, IMatcher<TEntity> matcher)
                where TEntity : Entity {
            return new Collector<TEntity>(context.GetGroup(matcher));
        }

        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, TriggerOnEvent<TEntity> trigger)
                where TEntity : Entity {
            return CreateCollector(context, trigger.matcher);
        }
    }
}
