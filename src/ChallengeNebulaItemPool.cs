/*
 * Holds the one shared pool for ChallengeNebulaItemUITpl panels; each panel registers its own
 * GameObject as the template on awake.
 */
using UnityEngine;
using UIBinderGenerator;
using Belsaro;
using DG.Tweening;

// ChallengeNebulaItemPool 类（推荐继承 ChallengeNebulaItemUITplGen 类）描述（由用户自定义修改）

/// 预制件对象池
public class ChallengeNebulaItemPool : GameObjectPool<ChallengeNebulaItemUITpl>
{
    public ChallengeNebulaItemPool() : base()
    {

    }
    /// 对象池单例
    public static ChallengeNebulaItemPool Instance { get; private set; } = new ChallengeNebulaItemPool();
}
