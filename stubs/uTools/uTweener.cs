// Stand-in for uTools' uTweener: the base of the tween components. While enabled, a tween moves its
// value from `from` to `to` over `duration` seconds of simulated time, one step each Update, and
// switches itself off at the end. ResetToBeginning puts the value back at the start;
// PlayForward (re)enables the tween so that it plays on from where it is.
using UnityEngine;

namespace uTools
{
    public abstract class uTweener : MonoBehaviour
    {
        public float duration = 1f;

        // How far the tween has gone, 0 at `from` and 1 at `to`.
        private float factor;

        public void PlayForward()
        {
            enabled = true;
        }

        public void ResetToBeginning()
        {
            factor = 0f;
            Sample(factor);
        }

        void Update()
        {
            factor = duration > 0f ? System.Math.Min(1f, factor + (float)Engine.FrameStep / duration) : 1f;
            Sample(factor);
            if (factor >= 1f)
                enabled = false;
        }

        // Sets the tweened value at the given point between `from` (0) and `to` (1).
        protected abstract void Sample(float factor);
    }
}
