/*
 * Root feature of the game; children run in the order added, so common and user systems run before
 * monster, challenge, feeder and badge systems, and event systems run last.
 */
using Entitas;

public class GameSystems : Feature
{
    public GameSystems(Contexts contexts) : base("Game Systems")
    {
        Add(new CommonSystems(contexts));
        Add(new UserSystems(contexts));
        Add(new MonsterSystems(contexts));
        Add(new ChallengeSystems(contexts));
        Add(new FeederSystems(contexts));
        Add(new BadgeMultiplierUpdateSystem(contexts));
        Add(new BadgeTimeUpdateSystem(contexts));
        Add(new GameEventSystems(contexts));
    }
}
