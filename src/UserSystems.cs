/// <summary>
/// Registers the user systems: UserInitializeSystem creates the user during Initialize, and the
/// rest run each Execute in the order added.
/// </summary>
public class UserSystems : Feature {

    public UserSystems(Contexts contexts) : base("User Systems")
    {
        Add(new UserInitializeSystem(contexts));
        
        Add(new UserSoulReactiveSystem(contexts));
        Add(new UserTotalOutputUpdateSystem(contexts));
        Add(new UserLevelUpdateSystem(contexts));
        Add(new UserScoreUpdateSystem(contexts));
        Add(new UserDoubleBuffReactiveSystem(contexts));
    }
}
