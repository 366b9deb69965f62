/*
 * Accumulates frame time in the singleton BadgeTimeCheck on the game context and calls
 * UserUtils.CheckBadge each time the total reaches GameConst.BADGE_UPDATE_INTERVAL, then restarts
 * the count.
 */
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
        if (!_context.hasBadgeTimeCheck)
        {
            _context.SetBadgeTimeCheck(0);
        }

        var timeCheckEntity = _context.badgeTimeCheckEntity;

        if (timeCheckEntity.badgeTimeCheck.value >= GameConst.BADGE_UPDATE_INTERVAL)
        {
            UserUtils.CheckBadge();
            _context.ReplaceBadgeTimeCheck(0);
        }

        // After a reset this adds the frame's delta to zero, so the triggering frame counts toward
        // the next interval.
        timeCheckEntity.ReplaceBadgeTimeCheck(timeCheckEntity.badgeTimeCheck.value + TimeUtil.frameDeltaTime);
    }
}
