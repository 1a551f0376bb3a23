// Stand-in for the Unity engine's UnityEngine.SceneManagement namespace.
namespace UnityEngine.SceneManagement;

/// <summary>The scene switches at the start of the next frame.</summary>
public static class SceneManager
{
    public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;

    public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
    {
        LoadScene(sceneBuildIndex);
        return new AsyncOperation();
    }
}
