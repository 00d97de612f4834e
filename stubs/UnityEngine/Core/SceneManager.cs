// Stand-in of the Unity engine (UnityEngine.SceneManagement.SceneManager): scene loads through the player loop.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.RequestScene(sceneName);
        }
    }
}
