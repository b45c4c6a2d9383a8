// Stand-in for Unity's SceneManager and Scene: the scene loads, from the builder that the host
// registered under its name, at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.loading = new AsyncOperation { scene = sceneName };
        }
    }

    public struct Scene
    {
        public string name;
    }
}
