/*
 * Each frame, advances each producing entity's output cooldown by the frame delta. Once the
 * accumulated time reaches output.time, the entity is flagged OutputReady. OutputSystem later
 * consumes that flag and resets progress.
 */
using Entitas;

public class OutputProceedSystem : IExecuteSystem
{
    private readonly GameContext _context;
    private readonly IGroup<GameEntity> _group;

    public OutputProceedSystem(Contexts contexts)
    {
        _context = contexts.game;
        _group = _context.GetGroup(GameMatcher.AllOf(
            GameMatcher.Output,
            GameMatcher.OutputProceed
        ));
    }

    public void Execute()
    {
        if (_group == null)
        {
            return;
        }

        foreach (var monster in _group.GetEntities())
        {
            UpdateCooldown(monster);
        }
    }

    private void UpdateCooldown(GameEntity e)
    {
        var needTime = e.output.time;

        // Entities with zero or negative weight are frozen; an entity with no Weight still
        // advances.
        if (e.hasWeight && e.weight.value <= 0)
        {
            return;
        }
        
        // Example: with time 2 and delta 0.5, progress goes 0.5, 1, 1.5, 2 over four frames, and
        // the fifth frame sets the flag.
        if (e.outputProceed.proceededTime >= needTime)
        {
            if (!e.isOutputReady)
            {
                e.isOutputReady = true;
            }
        }
        else
        {
            // A replace also counts as an add for Added-triggered collectors, so
            // OutputProceedEventSystem reports progress each frame.
            e.ReplaceOutputProceed(e.outputProceed.proceededTime + TimeUtil.frameDeltaTime);
        }
    }
}
