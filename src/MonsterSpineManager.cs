/*
 * Loads monster spine prefabs by id, keeps one cached prefab component per id, and places a fresh
 * instance under the given parent on every call. MonsterSpine wraps each instance's skeleton
 * graphic and exposes its child named Effects as the mount for particle effects.
 */
using Belsaro;
using System.Collections.Generic;
using UnityEngine;

public class MonsterSpine : MonoBehaviour
{
  private Spine.Unity.SkeletonGraphic skGraphic;

  public RectTransform mountEffects { get; private set; }

  void Awake()
  {
    skGraphic = GetComponent<Spine.Unity.SkeletonGraphic>();
    // A missing Effects child leaves mountEffects null.
    mountEffects = transform.Find("Effects") as RectTransform;
  }

  /// <summary>
  /// Loops the idle animation; any exception is logged instead of thrown.
  /// </summary>
  public void PlayAnimation()
  {
    try
    {
      PlayAnimation("idle", true);
    }
    catch (System.Exception e)
    {
      Debug.LogError(e.Message);
    }
  }

  public void PlayAnimation(string animName, bool loop = false)
  {
    // Without a skeleton graphic, no animation plays.
    if (skGraphic == null)
      return;
    skGraphic.AnimationState.SetAnimation(0, animName, loop);
  }

  public void AddEffect(GameObject effectObj)
  {
    // The effect becomes a child of Effects and sits at its local origin.
    effectObj.transform.SetParent(mountEffects);
    effectObj.transform.localPosition = Vector3.zero;
  }

  public void SetEffectsVisible(bool visible)
  {
    mountEffects?.gameObject.SetActiveIfNeeded(visible);
  }
}

public class MonsterSpineManager : Singleton<MonsterSpineManager>
{
  private Dictionary<int, MonsterSpine> spineCacheDict = new Dictionary<int, MonsterSpine>();

  public static string GetSpineName(int monsterId)
  {
    return string.Format("MonsterSpine_{0}", monsterId);
  }

  public MonsterSpine LoadSpine(int monsterId, Transform parent, bool playIdleAnim = true)
  {
    MonsterSpine cache = null;
    // The first request for an id loads the prefab and caches its MonsterSpine; later requests
    // only instantiate from the cache.
    spineCacheDict.TryGetValue(monsterId, out cache);
    if (cache == null)
    {
      // Monster id 7 loads MonsterSpine_7.prefab from the spine folder.
      var go = SingletonBehaviour<AssetManager>.getInstance().loadSync<GameObject>("Assets/BundleRes/Prefabs/Monster2DSpine@/" + GetSpineName(monsterId) + ".prefab");
      cache = go.AddComponentIfNeeded<MonsterSpine>();
      if (cache == null)
      {
        return null;
      }
      spineCacheDict.Add(monsterId, cache);
    }
    var spine = GameObject.Instantiate<MonsterSpine>(cache);
    // Passing false keeps the instance's local layout instead of its world position.
    spine.transform.SetParent(parent, false);
    if (playIdleAnim)
    {
      spine.PlayAnimation();
    }
    return spine;
  }

  /// <summary>
  /// A null spine is ignored; otherwise its whole game object is destroyed.
  /// </summary>
  public static void DestroySpine(MonsterSpine spine)
  {
    if (spine == null) return;
    Object.Destroy(spine.gameObject);
  }
}
