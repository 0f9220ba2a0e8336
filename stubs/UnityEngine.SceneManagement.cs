// Stand-in for UnityEngine.SceneManagement: a scene loads at the end of the frame (see Engine.Frame);
// what scenes hold is said by the game's start (player/).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.sceneToLoad = sceneBuildIndex; }
    }
}
