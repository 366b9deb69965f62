/*
 * Notifies an entity's own Money listeners when a Money component is added to it, passing the
 * entity and the money value.
 */
using System.Collections.Generic;
using Entitas;

public sealed class MoneyEventSystem : ReactiveSystem<GameEntity>
{
    private readonly List<IMoneyListener> _listenerBuffer;

    public MoneyEventSystem(Contexts contexts) : base(contexts.game)
    {
        _listenerBuffer = new List<IMoneyListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Money.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Rechecked at execute time, because the component or the listener may be gone since
        // collection.
        return entity.hasMoney && entity.hasMoneyListener;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var eventComponent = entity.money;

            // sendEvents 不缓存原列表对象的内容
            _listenerBuffer.Clear();
            // Listeners are called from a copy, so a callback may safely change the original list.
            _listenerBuffer.AddRange(entity.moneyListener.value);
            foreach (var listenerComponent in _listenerBuffer)
            {
                listenerComponent.OnMoney(entity, eventComponent.value);
            }
        }
    }
}
