/*
 * A single shared pool of tech item rows; it is built with no template, which
 * TechItemUITpl.OnAwake supplies later.
 */
using Belsaro;

public class TechItemPool : GameObjectPool<TechItemUITpl>
{
    public static TechItemPool Instance { get; private set; } = new TechItemPool();

    public TechItemPool() : base(null) { }
}
