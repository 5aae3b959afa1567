// Stand-in for uTools' TweenScale: tweens the object's local scale. A new one tweens from and to
// the natural scale, so that an unset tween leaves its object as it is.
using UnityEngine;

namespace uTools
{
    public class TweenScale : uTweener
    {
        public Vector3 from = Vector3.one;
        public Vector3 to = Vector3.one;

        protected override void Sample(float factor)
        {
            transform.localScale = from + (to - from) * factor;
        }
    }
}
