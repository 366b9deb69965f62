/*
 * At initialization, creates the singleton GlobalEvent component on the game context with value 0.
 */
using Entitas;

public class GlobalEventInitializeSystem : IInitializeSystem
{
    private readonly GameContext _context;

    public GlobalEventInitializeSystem(Contexts contexts)
    {
        _context = contexts.game;
    }

    public void Initialize()
    {
        _context.SetGlobalEvent(0);
    }
}
