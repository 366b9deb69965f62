// Stand-in for DOTween (DG.Tweening): the hidden object whose Update advances every live tween.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Not kept across scene loads, unlike DOTween's DontDestroyOnLoad object.
    /// </summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                var go = new GameObject("[DOTween]");
                instance = go.AddComponent<DOTweenComponent>();
            }
            instance.tweens.Add(t);
        }

        void Update()
        {
            foreach (var t in tweens.ToArray())
                if (t.active) t.Advance(Time.deltaTime);
            tweens.RemoveAll(t => !t.active);
        }
    }
}
