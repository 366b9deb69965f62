/*
 * Calls FeederUtils.Initialize once when the system tree is initialized.
 */
using Entitas;

public class FeederInitializeSystem : IInitializeSystem
{
    private readonly GameContext _context;

    public FeederInitializeSystem(Contexts contexts)
    {
        _context = contexts.game;
    }

    public void Initialize()
    {
        FeederUtils.Initialize();
    }
}
