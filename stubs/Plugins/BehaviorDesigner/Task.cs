// Stand-in for Behavior Designer (BehaviorDesigner.Runtime.Tasks): a task is a component on a
// child of the BehaviorTree's object, one a child; the tree calls OnStart once, then OnUpdate every
// frame until it returns Success (next task) or Failure (the tree stops), then OnEnd.
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Failure, Success, Running }

    public abstract class Task : MonoBehaviour
    {
        public BehaviorTree Owner { get; internal set; }

        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
        public virtual void OnEnd() { }
    }

    public abstract class Action : Task { }
}
