// Stand-in for the Unity engine's UI and scene management, holding only what the game's scripts use.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // At the start of the next frame the current scene's objects are destroyed and this one is built.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
