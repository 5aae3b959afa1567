// Placeholder for JsonFx.Json: the game imports the namespace but uses none of its members, and a
// `using` needs one type in it to compile.
namespace JsonFx.Json
{
    internal static class Placeholder
    {
    }
}
