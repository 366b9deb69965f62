// Stand-in for the Entitas ECS library (not the real one): matchers, only what this game calls.
using System;
using System.Linq;

namespace Entitas {

    /// <summary>
    /// Each matcher here is either all-of or any-of, with no none-of part and no chaining as in
    /// Entitas. AllOf and AnyOf over matchers merge every index, where Entitas throws unless each
    /// matcher has exactly one index.
    /// </summary>
    public interface IMatcher<TEntity> where TEntity : Entity {
        int[] indices { get; }
        bool Matches(TEntity entity);
    }

    public interface IAllOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : Entity { }

    public interface IAnyOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : Entity { }

    // Equal when of the same kind over the same component indices, so equal matchers share a group.
    public class Matcher<TEntity> : IAllOfMatcher<TEntity>, IAnyOfMatcher<TEntity> where TEntity : Entity {

        readonly bool _anyOf;
        readonly int _hash;

        public int[] indices { get; }
        public string[] componentNames { get; set; }

        Matcher(bool anyOf, int[] indices) {
            _anyOf = anyOf;
            this.indices = indices.Distinct().OrderBy(i => i).ToArray();
            _hash = this.indices.Aggregate(anyOf ? 17 : 31, HashCode.Combine);
        }

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices) {
            return new Matcher<TEntity>(false, indices);
        }

        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers) {
            return new Matcher<TEntity>(false, matchers.SelectMany(m => m.indices).ToArray());
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params int[] indices) {
            return new Matcher<TEntity>(true, indices);
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers) {
            return new Matcher<TEntity>(true, matchers.SelectMany(m => m.indices).ToArray());
        }

        public bool Matches(TEntity entity) {
            return _anyOf ? indices.Any(entity.HasComponent) : indices.All(entity.HasComponent);
        }

        public override bool Equals(object obj) {
            return obj is Matcher<TEntity> other && other._anyOf == _anyOf && other.indices.SequenceEqual(indices);
        }

        public override int GetHashCode() {
            return _hash;
        }
    }
}
