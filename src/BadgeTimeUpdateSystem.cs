using Entitas;

public class BadgeTimeUpdateSystem : IExecuteSystem
{
    private readonly GameContext _context;

    public BadgeTimeUpdateSystem(Contexts contexts)
    {
        _context = contexts.game;
    }

    public void Execute()
    {
        UpdateCooldown();
    }

    private void UpdateCooldown()
    {
        var totalTime = 1f;

        if (!_context.hasBadgeTimeCheck)
        {
            _context.SetBadgeTimeCheck(0);
        }

        var timeCheckEntity = _context.badgeTimeCheckEntity;

        if (timeCheckEntity.badgeTimeCheck.value >= totalTime)
        {
            UserUtils.CheckBadge();
            _context.ReplaceBadgeTimeCheck(0);
        }

        timeCheckEntity.ReplaceBadgeTimeCheck(timeCheckEntity.badgeTimeCheck.value + TimeUtil.frameDeltaTime);
    }
}
