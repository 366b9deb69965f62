/*
 * Process-wide single pool of MainPageBadgNeirongUIFlow objects; its template prefab is registered
 * by the flow's OnAwake.
 */
using Belsaro;

public class MainPageBadgNeirongPool : GameObjectPool<MainPageBadgNeirongUIFlow>
{
    public MainPageBadgNeirongPool() : base(null)
    {
    }
    public static MainPageBadgNeirongPool Instance { get; } = new MainPageBadgNeirongPool();
}
