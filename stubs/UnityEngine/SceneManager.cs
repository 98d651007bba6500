// Stand-in for Unity's scene loading: records the scene asked for, for the host to read; nothing is loaded.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static string requested;
    public static void LoadScene(string sceneName) => requested = sceneName;
}
