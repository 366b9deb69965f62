/*
 * Shortcut to the game context's global event entity, used to register listeners.
 */
using Belsaro;

// 全局事件entity
public static class EventUtils {
    public static GameEntity globalEventEntity {
        get {
            return Contexts.sharedInstance.game.globalEventEntity;
        }
    }
}
