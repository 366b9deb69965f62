/*
 * Holds the one shared pool for ChallengePassiveItemUITpl stars; each star registers its own
 * GameObject as the template on awake.
 */
using UnityEngine;
using UIBinderGenerator;
using Belsaro;
using DG.Tweening;

// ChallengePassiveItemPool 类（推荐继承 ChallengePassiveItemUITplGen 类）描述（由用户自定义修改）

/// 预制件对象池
public class ChallengePassiveItemPool : GameObjectPool<ChallengePassiveItemUITpl>
{
    public ChallengePassiveItemPool() : base()
    {

    }
    /// 对象池单例
    public static ChallengePassiveItemPool Instance { get; private set; } = new ChallengePassiveItemPool();
}
