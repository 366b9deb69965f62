// Stand-in for DOTween (DG.Tweening): a tween that runs from its start to its end value over its
// duration, advanced every frame by DOTweenComponent; linear only.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear }

    public class Tween
    {
        // Read by DOTweenCYInstruction (src/DG); internal fields in DOTween.
        public bool active = true;
        public bool playedOnce;
        public float position;

        internal float duration;
        internal bool isComplete;
        internal TweenCallback onComplete;
        internal Action<float> apply; // gets the progress 0..1

        internal void Advance(float seconds)
        {
            playedOnce = true;
            position = Math.Min(position + seconds, duration);
            if (position >= duration) { Finish(); return; }
            apply(position / duration);
        }

        internal void Finish()
        {
            position = duration;
            apply(1f);
            isComplete = true;
            active = false; // killed on completion, as DOTween's autoKill does
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            DOTweenComponent.Add(this);
        }
    }
}
