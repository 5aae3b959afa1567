// Placeholder for DG.Tweening: the game imports the namespace but uses none of its members, and a
// `using` needs one type in it to compile.
namespace DG.Tweening
{
    internal static class Placeholder
    {
    }
}
