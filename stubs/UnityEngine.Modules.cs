// Stand-in for the Unity modules that the scripts call.
namespace UnityEngine.UI { public class Text : MonoBehaviour { public string text; } }

namespace UnityEngine.SceneManagement { public static class SceneManager { public static void LoadScene(string name) => Engine.pending = name; } }

namespace UnityEngine.Rendering { public class VolumeProfile { } }
