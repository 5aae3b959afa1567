// Stand-in for Google Play Games' DataSource: where a saved game may be read from. The stand-in's
// cloud is in memory, so cache and network are one.
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork
    }
}
