/*
 * Single shared pool of portrait selector items; the template prefab is supplied later by the
 * items' OnAwake.
 */
using Belsaro;

public class UserPortraitSelectorPool : GameObjectPool<UserPortraitSelectorUITpl>
{
    public UserPortraitSelectorPool() : base(null) { }

    #region Singleton

    public static UserPortraitSelectorPool Instance { get; private set; } = new UserPortraitSelectorPool();

    #endregion
}
