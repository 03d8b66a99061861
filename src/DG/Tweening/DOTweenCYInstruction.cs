using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// C# 4 custom yield instructions (to use with coroutines) that allows to easily wait for a tween to finish or to reach a certain point.
    /// Each instance returns an automatically created namespace classes depending on the method called
    /// (eg: <code>yield return myTween.WaitForCompletion()</code> returns a <see cref="DOTweenCYInstruction.WaitForCompletion"/> instance).
    /// Using a class instead of a regular IEnumerator allows yield recycling and less GC allocations
    /// (a new IEnumerator is always created even if you return the same value, and you can't reset it from the outside).<para/>
    /// NOTE: you can use it also on 3.4.0, but it won't return anything and each “yield return” will be the same as a “yield return null”
    /// </summary>
    public static class DOTweenCYInstruction
    {
        /// <summary>
        /// Waits until the tween is killed or complete.
        /// Similar to <code>yield return myTween.WaitForCompletion()</code>, but less garbage allocation on 4.3 and later
        /// </summary>
        public class WaitForCompletion : CustomYieldInstruction
        {
            /// <summary>
            /// The tween is held by reference, so a null tween throws on the first keepWaiting
            /// check.
            /// </summary>
            readonly Tween t;

            public WaitForCompletion(Tween tween)
            {
                t = tween;
            }

            // This will keep waiting until it returns false
            public override bool keepWaiting
            {
                // A killed tween makes active false, so killing the tween ends the wait just as
                // completing it does.
                get { return t.active && !t.IsComplete(); }
            }
        }

        /// <summary>
        /// Waits until the tween is killed or rewinded
        /// </summary>
        public class WaitForRewind : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForRewind(Tween tween)
            {
                t = tween;
            }

            // This will keep waiting until it returns false
            public override bool keepWaiting
            {
                // A tween that has never played keeps this waiting. Otherwise it waits until the
                // product is zero: at position 0 with no completed loops, 0 × 1 = 0 ends the wait.
                get { return t.active && (t.playedOnce == false || t.position * (t.CompletedLoops() + 1) > 0); }
            }
        }

        /// <summary>
        /// Waits until the tween is killed
        /// </summary>
        public class WaitForKill : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForKill(Tween tween)
            {
                t = tween;
            }

            // This will keep waiting until it returns false
            public override bool keepWaiting
            {
                get { return t.active; }
            }
        }

        /// <summary>
        /// Waits until the tween's elapsed loops is at least the given amount
        /// </summary>
        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            readonly Tween t;
            readonly int elapsedLoops;

            public WaitForElapsedLoops(Tween tween, int elapsedLoops)
            {
                t = tween;
                this.elapsedLoops = elapsedLoops;
            }

            // This will keep waiting until it returns false
            public override bool keepWaiting
            {
                // An elapsedLoops of zero or less ends the wait on the first check.
                get { return t.active && t.CompletedLoops() < elapsedLoops; }
            }
        }

        /// <summary>
        /// Waits until the tween is killed or the given time position is reached
        /// (meaning the current time [loops included] is equal to OR greater than the given time) 
        /// </summary>
        public class WaitForPosition : CustomYieldInstruction
        {
            readonly Tween t;
            readonly float position;

            public WaitForPosition(Tween tween, float position)
            {
                t = tween;
                this.position = position;
            }

            // This will keep waiting until it returns false
            public override bool keepWaiting
            {
                // The position is multiplied by completed loops plus one. For example, position
                // 0.5 after one completed loop gives 0.5 × 2 = 1.0, so a target of 1.0 ends the
                // wait here.
                get { return t.active && t.position * (t.CompletedLoops() + 1) < position; }
            }
        }

        /// <summary>
        /// Waits until the tween is killed or has started (meaning when the tween is set in a playing state the first time, after any eventual delay).
        /// </summary>
        public class WaitForStart : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForStart(Tween tween)
            {
                t = tween;
            }

            // This will keep waiting until it returns false
            public override bool keepWaiting
            {
                // playedOnce turns true after any start delay, so a delayed tween keeps this
                // waiting through the delay.
                get { return t.active && t.playedOnce == false; }
            }
        }
    }
}
