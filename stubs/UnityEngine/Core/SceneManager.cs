// Stand-in of the Unity engine (UnityEngine.SceneManagement.SceneManager, Scene): scene loads through the player loop.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.RequestScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = PlayerLoop.ActiveScene };
        }
    }
}
