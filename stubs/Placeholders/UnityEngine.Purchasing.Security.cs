// Placeholder for UnityEngine.Purchasing.Security: the game imports the namespace but uses none of its members, and a
// `using` needs one type in it to compile.
namespace UnityEngine.Purchasing.Security
{
    internal static class Placeholder
    {
    }
}
