// Stand-in for Behavior Designer (BehaviorDesigner.Runtime): a named tree variable.
namespace BehaviorDesigner.Runtime
{
    public class SharedVariable
    {
        object value;

        public string Name { get; set; }
        public object GetValue() { return value; }
        public void SetValue(object value) { this.value = value; }
    }
}
