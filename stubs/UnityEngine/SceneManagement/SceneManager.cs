// Stand-in for UnityEngine.SceneManagement.SceneManager: asks the host (Engine) for the scene of
// that name; the old scene goes and the new one is built on a later frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.LoadSceneAsync(sceneName);
        }
    }
}
