// The Unity engine stand-in: UI and scene management.
namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
    public class Slider : Component { public float value; }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        static Scene active;
        public static Scene GetActiveScene() => active;

        // Unloads the scene's objects; statics survive.
        public static void LoadScene(int sceneBuildIndex)
        {
            active = new Scene(sceneBuildIndex);
            Engine.scene.Clear();
            Engine.routines.Clear();
        }
    }
}
