// Stand-in for the Unity engine's modules, not Unity's code: UI holders, a navigation agent that
// walks straight to its destination, scenes that are only names, and the audio namespace.

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.black;
    }

    public class Slider : Behaviour { }
}

namespace UnityEngine.AI
{
    /// <summary>No navigation mesh: walks straight to the destination at speed, facing its way.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;

        public float speed = 3.5f;

        public Vector3 destination { get => target ?? transform.position; set => target = value; }

        internal void Travel(float dt)
        {
            if (target == null) return;
            Vector3 from = transform.position, to = Vector3.MoveTowards(from, target.Value, speed * dt), way = to - from;
            way.y = 0f;
            if (way.magnitude > 1e-5f) transform.rotation = Quaternion.LookRotation(way);
            transform.position = to;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    /// <summary>No scene files: loading makes the scene active and logs it; objects stay.</summary>
    public static class SceneManager
    {
        internal static Scene active = new Scene("", 0);

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => Load(new Scene(sceneName, -1));

        public static void LoadScene(int sceneBuildIndex) => Load(new Scene(sceneBuildIndex.ToString(), sceneBuildIndex));

        static void Load(Scene scene)
        {
            active = scene;
            Engine.Show("scene " + scene.name);
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Only makes the namespace exist for a using; nothing calls it.</summary>
    static class AudioNamespace { }
}
