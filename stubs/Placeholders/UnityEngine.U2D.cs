// Placeholder for UnityEngine.U2D: the game imports the namespace but uses none of its members, and a
// `using` needs one type in it to compile.
namespace UnityEngine.U2D
{
    internal static class Placeholder
    {
    }
}
