// Stand-in for Google Play Games' Gravity: the screen edge where its popups appear.
namespace GooglePlayGames.BasicApi
{
    public enum Gravity
    {
        BOTTOM
    }
}
