/*
 * Creates the user entity once at startup via SetUser; the other user systems filter on hasUser.
 */
using Entitas;

public class UserInitializeSystem : IInitializeSystem
{
    private readonly GameContext _context;

    public UserInitializeSystem(Contexts contexts)
    {
        _context = contexts.game;
    }

    public void Initialize()
    {
        _context.SetUser("", "", "", 0);
    }
}
