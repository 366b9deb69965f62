/*
 * Pays out each entity flagged OutputReady. It clears the flag, restarts the cooldown at zero and
 * adds the entity's output value to the user's money.
 */
using Entitas;

public class OutputSystem : IExecuteSystem
{
    private readonly GameContext _context;
    private readonly IGroup<GameEntity> _group;
    
    public OutputSystem(Contexts contexts)
    {
        _context = contexts.game;
        _group = _context.GetGroup(GameMatcher.AllOf(
            GameMatcher.Output,
            GameMatcher.OutputProceed,
            GameMatcher.OutputReady
        ));
    }

    public void Execute()
    {
        if (_group == null)
        {
            return;
        }
        
        foreach (var e in _group.GetEntities())
        {
            ProcessOutput(e);
        }
    }

    private void ProcessOutput(GameEntity e)
    {
        // Clearing the flag drops the entity from _group, so it pays once per cycle until
        // OutputProceedSystem flags it again.
        e.isOutputReady = false;
        e.ReplaceOutputProceed(0);
        
        // 设置用户金钱
        UserUtils.AddMoney(e.output.value);
    }
}
