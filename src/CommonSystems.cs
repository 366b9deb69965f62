/*
 * Groups shared systems, here holding just the global-event initializer.
 */
using Entitas;

public class CommonSystems : Feature
{
    public CommonSystems(Contexts contexts) : base("Common Systems")
    {
        Add(new GlobalEventInitializeSystem(contexts));
    }
}
