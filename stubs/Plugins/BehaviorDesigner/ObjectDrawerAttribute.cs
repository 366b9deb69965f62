// Stand-in for Behavior Designer (BehaviorDesigner.Runtime.Tasks): base of the object drawer
// attributes in src/BehaviorDesigner/Runtime/ObjectDrawers.
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
    public class ObjectDrawerAttribute : Attribute { }
}
