// Stand-in for Google Play Games' ConflictResolutionStrategy: which version wins when two devices
// wrote the same saved game. One device never makes a conflict here.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy
    {
        UseUnmerged
    }
}
