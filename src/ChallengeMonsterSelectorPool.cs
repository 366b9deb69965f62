/*
 * Holds the one shared pool for ChallengeMonsterSelectorUITpl entries; each entry registers its
 * own GameObject as the template on awake.
 */
using UnityEngine;
using UIBinderGenerator;
using Belsaro;
using DG.Tweening;

// ChallengeMonsterSelectorPool 类（推荐继承 ChallengeMonsterSelectorUITplGen 类）描述（由用户自定义修改）

/// 预制件对象池
public class ChallengeMonsterSelectorPool : GameObjectPool<ChallengeMonsterSelectorUITpl>
{
    public ChallengeMonsterSelectorPool() : base()
    {

    }
    /// 对象池单例
    public static ChallengeMonsterSelectorPool Instance { get; private set; } = new ChallengeMonsterSelectorPool();
}
