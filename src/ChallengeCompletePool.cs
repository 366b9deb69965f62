/*
 * Holds the one shared pool for ChallengeCompleteUIFlow popups; each instance registers itself as
 * the template on awake.
 */
using UnityEngine;
using UIBinderGenerator;
using Belsaro;
using DG.Tweening;

// ChallengeCompletePool 类（推荐继承 ChallengeCompleteUIFlowGen 类）描述（由用户自定义修改）

/// 预制件对象池
public class ChallengeCompletePool : GameObjectPool<ChallengeCompleteUIFlow>
{
    public ChallengeCompletePool() : base()
    {

    }
    /// 对象池单例
    public static ChallengeCompletePool Instance { get; } = new ChallengeCompletePool();
}
