// Stand-in for Google Play Games' SavedGameRequestStatus: how a saved-game call ended. The
// stand-in fails only when no player is signed in.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success,
        AuthenticationError
    }
}
