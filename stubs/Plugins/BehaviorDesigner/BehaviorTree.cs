// Stand-in for Behavior Designer (BehaviorDesigner.Runtime): a tree is a sequence. When enabled it
// starts over with the Task component of each direct child, in hierarchy order, and runs one task
// step a frame (see Task).
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
        readonly Dictionary<string, SharedVariable> variables = new Dictionary<string, SharedVariable>();
        Task[] tasks = new Task[0];
        int current;
        bool started;

        public void SetVariableValue(string name, object value)
        {
            if (!variables.TryGetValue(name, out var v))
                variables[name] = v = new SharedVariable { Name = name };
            v.SetValue(value);
        }

        public SharedVariable GetVariable(string name)
        {
            variables.TryGetValue(name, out var v);
            return v;
        }

        void OnEnable()
        {
            var list = new List<Task>();
            for (int i = 0; i < transform.childCount; i++)
            {
                var task = transform.GetChild(i).GetComponent<Task>();
                if (task != null) list.Add(task);
            }
            tasks = list.ToArray();
            foreach (var t in tasks) t.Owner = this;
            current = 0;
            started = false;
        }

        void Update()
        {
            if (current >= tasks.Length) return;
            var task = tasks[current];
            if (!started) { started = true; task.OnStart(); }
            var status = task.OnUpdate();
            if (status == TaskStatus.Running) return;
            task.OnEnd();
            started = false;
            current = status == TaskStatus.Success ? current + 1 : tasks.Length;
        }
    }
}
