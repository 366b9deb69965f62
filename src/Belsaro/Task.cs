/*
 * Pairs an Action delegate with a name that defaults to "defaultTaskName"; both stay publicly
 * settable after construction.
 */
namespace Belsaro {
    public class Task {
        string m_TaskName = null;

        public System.Action Action;

        public string TaskName {
            get { return m_TaskName; }
            set { m_TaskName = value; }
        }
        
        public Task(System.Action work, string taskName = "defaultTaskName") {
            Action = work;
            m_TaskName = taskName;
        }
    }
}
