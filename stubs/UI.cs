// Stand-in for Unity's UI and scene loading: each keeps what was set on it.
namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
    public class Button : Component { public bool interactable = true; }
    public class Image : Component { public bool raycastTarget = true; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Host.pending = sceneBuildIndex;
    }
}
