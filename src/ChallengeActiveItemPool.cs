/*
 * Holds the one shared pool that spawns and recycles ChallengeActiveItemUITpl nodes; each node
 * registers its own GameObject as the pool template on awake.
 */
using UnityEngine;
using UIBinderGenerator;
using Belsaro;
using DG.Tweening;

// ChallengeActiveItemPool 类（推荐继承 ChallengeActiveItemUITplGen 类）描述（由用户自定义修改）

/// 预制件对象池
public class ChallengeActiveItemPool : GameObjectPool<ChallengeActiveItemUITpl>
{
    public ChallengeActiveItemPool() : base()
    {

    }
    /// 对象池单例
    public static ChallengeActiveItemPool Instance { get; private set; } = new ChallengeActiveItemPool();
}
