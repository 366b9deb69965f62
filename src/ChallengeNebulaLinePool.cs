/*
 * Holds the one shared pool for ChallengeNebulaLineUITpl segments; each segment registers its own
 * GameObject as the template on awake.
 */
using UnityEngine;
using UIBinderGenerator;
using Belsaro;
using DG.Tweening;

// ChallengeNebulaLinePool 类（推荐继承 ChallengeNebulaLineUITplGen 类）描述（由用户自定义修改）

/// 预制件对象池
public class ChallengeNebulaLinePool : GameObjectPool<ChallengeNebulaLineUITpl>
{
    public ChallengeNebulaLinePool() : base()
    {

    }
    /// 对象池单例
    public static ChallengeNebulaLinePool Instance { get; private set; } = new ChallengeNebulaLinePool();
}
