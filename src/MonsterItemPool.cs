/*
 * Holds one shared pool of MonsterItemUITpl rows, reached through Instance.
 */
using Belsaro;

public class MonsterItemPool : GameObjectPool<MonsterItemUITpl>
{
  public static MonsterItemPool Instance { get; private set; } = new MonsterItemPool();
}
