// Placeholder for UnityEngine.Networking: the game imports the namespace but uses none of its
// members, and a `using` needs one type in it to compile.
namespace UnityEngine.Networking
{
    internal static class Placeholder
    {
    }
}
