// Stand-in for Google Play Games' PlayGamesClientConfiguration and its Builder: the settings the
// platform is started with. The game builds the default one, which asks for nothing extra.
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        private PlayGamesClientConfiguration()
        {
        }

        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
