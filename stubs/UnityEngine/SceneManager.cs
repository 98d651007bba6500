// Stand-in for Unity's scene loading: it records the scene asked for.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static string requested;
    public static void LoadScene(string sceneName) => requested = sceneName;
}
