/*
 * Groups the challenge systems, which execute in the order added: weight, breakthrough, then
 * multiplier refresh.
 */
using Entitas;

public class ChallengeSystems : Feature
{
    public ChallengeSystems(Contexts contexts) : base("Challenge Systems")
    {
        Add(new ChallengeUpdateSystem(contexts));

        Add(new BreakthroughUpdateSystem(contexts));

        Add(new ChallengeReactiveSystem(contexts));
    }
}
