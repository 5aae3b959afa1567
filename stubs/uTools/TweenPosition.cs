// Stand-in for uTools' TweenPosition: tweens the object's local position.
using UnityEngine;

namespace uTools
{
    public class TweenPosition : uTweener
    {
        public Vector3 from;
        public Vector3 to;

        protected override void Sample(float factor)
        {
            transform.localPosition = from + (to - from) * factor;
        }
    }
}
