/*
 * Coroutine yield instructions that hold a tween and suspend the coroutine until a condition on it
 * is met. Unity re-reads keepWaiting every frame while the coroutine is suspended, so each class
 * only needs the tween, and sometimes a target, stored at construction. Every condition also
 * requires t.active, so a tween that is killed releases the wait at once and never leaves the
 * coroutine hanging.
 */
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Methods that extend Tween objects and allow to yield for them inside coroutines</summary>
    public static class DOTweenCYInstruction
    {
        /// <summary>
        /// Use this as a yield instruction to wait for tween completion inside a coroutine.
        /// For example: <code>yield return myTween.WaitForCompletion()</code>
        /// </summary>
        public class WaitForCompletion : CustomYieldInstruction
        {
            readonly Tween t;

            public override bool keepWaiting
            {
                // A tween killed before it completes also ends this wait, because active turns
                // false, so code after the yield cannot assume the tween actually finished.
                get { return t.active && !t.IsComplete(); }
            }

            public WaitForCompletion(Tween tween)
            {
                t = tween;
            }
        }

        /// <summary>
        /// Use this as a yield instruction to wait for tween rewinding inside a coroutine.
        /// For example: <code>yield return myTween.WaitForRewind()</code>
        /// </summary>
        public class WaitForRewind : CustomYieldInstruction
        {
            readonly Tween t;

            public override bool keepWaiting
            {
                // The product of position and completed loops plus one is zero only when position
                // is zero, so once the tween has played the wait ends only when it sits back at
                // position 0; position 0.5 after one completed loop gives 1.0 and keeps waiting.
                get { return t.active && (!t.playedOnce || t.position * (t.CompletedLoops() + 1) > 0); }
            }

            public WaitForRewind(Tween tween)
            {
                t = tween;
            }
        }

        /// <summary>
        /// Use this as a yield instruction to wait for tween to be killed inside a coroutine.
        /// For example: <code>yield return myTween.WaitForKill()</code>
        /// </summary>
        public class WaitForKill : CustomYieldInstruction
        {
            readonly Tween t;

            public override bool keepWaiting
            {
                get { return t.active; }
            }

            public WaitForKill(Tween tween)
            {
                t = tween;
            }
        }

        /// <summary>
        /// Use this as a yield instruction to wait for tween to reach a certain amount of elapsed loops.
        /// For example: <code>yield return myTween.WaitForElapsedLoops(2)</code>
        /// </summary>
        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            readonly Tween t;
            readonly int elapsedLoops;

            public override bool keepWaiting
            {
                // CompletedLoops counts whole loops, so a target of 2 ends the wait when the
                // second loop finishes; a target of 0 or less never waits.
                get { return t.active && t.CompletedLoops() < elapsedLoops; }
            }

            public WaitForElapsedLoops(Tween tween, int elapsedLoops)
            {
                t = tween;
                this.elapsedLoops = elapsedLoops;
            }
        }

        /// <summary>
        /// Use this as a yield instruction to wait for tween to reach a certain position (loops included, delays excluded).
        /// <code>yield return myTween.WaitForPosition(2.5f)</code>
        /// </summary>
        public class WaitForPosition : CustomYieldInstruction
        {
            readonly Tween t;
            readonly float position;

            public override bool keepWaiting
            {
                // Position is scaled by completed loops plus one: position 0.75 after 2 completed
                // loops gives 2.25, still below a target of 2.5, so the wait continues.
                get { return t.active && t.position * (t.CompletedLoops() + 1) < position; }
            }

            public WaitForPosition(Tween tween, float position)
            {
                t = tween;
                this.position = position;
            }
        }

        /// <summary>
        /// Use this as a yield instruction to wait for tween to be ready (meaning start of first loop - including any delay -
        /// after it has been played).
        /// For example: <code>yield return myTween.WaitForStart()</code>
        /// </summary>
        public class WaitForStart : CustomYieldInstruction
        {
            readonly Tween t;

            public override bool keepWaiting
            {
                // Because active is checked first, a tween killed before it ever played also ends
                // this wait.
                get { return t.active && !t.playedOnce; }
            }

            public WaitForStart(Tween tween)
            {
                t = tween;
            }
        }
    }
}
