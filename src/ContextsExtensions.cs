/*
 * Finds the Monster entity with an id through the primary index Contexts registers.
 */
using Entitas;

public static class ContextsExtensions
{
    public static GameEntity GetEntityWithMonster(this GameContext context, int id)
    {
        return ((PrimaryEntityIndex<GameEntity,int>)context.GetEntityIndex(Contexts.Monster)).GetEntity(id);
    }
}
