// Stand-in for uTools' uTweenPosition: the position tween under the name one popup uses; it moves
// the local position as TweenPosition does.
namespace uTools
{
    public class uTweenPosition : TweenPosition
    {
    }
}
