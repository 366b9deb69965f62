// Stand-in for the Entitas ECS library (not the real one): the code-generation attributes
// the game's files carry. They drive no generator here.
using System;

namespace Entitas.CodeGeneration.Attributes {

    public class ContextAttribute : Attribute {
        public ContextAttribute(string contextName) { }
    }

    public sealed class UniqueAttribute : Attribute { }

    public enum EventTarget { Any, Self }

    public sealed class EventAttribute : Attribute {
        public EventAttribute(EventTarget eventTarget) { }
    }

    public sealed class DontGenerateAttribute : Attribute {
        public DontGenerateAttribute(bool generateIndex) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PostConstructorAttribute : Attribute { }

    public sealed class PrimaryEntityIndexAttribute : Attribute { }
}
