// Stand-in for Google Play Games' ISavedGameMetadata: an opened saved game, with the UTC time it
// was last written.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameMetadata
    {
        DateTime LastModifiedTimestamp { get; }
    }
}
