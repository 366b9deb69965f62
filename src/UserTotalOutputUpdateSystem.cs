/*
 * Each frame overwrites the user's TotalOutputSpeed with MonsterUtils.CalculateTotalOutput; the
 * user entity must already exist.
 */
using Entitas;

public class UserTotalOutputUpdateSystem : IExecuteSystem
{
    private readonly GameContext _context;

    public UserTotalOutputUpdateSystem(Contexts context)
    {
        _context = context.game;
    }
    
    public void Execute()
    {
        _context.userEntity.ReplaceTotalOutputSpeed(MonsterUtils.CalculateTotalOutput());
    }
}
