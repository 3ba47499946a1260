// A plain stand-in for the Unity engine: scene loading, run by Engine.
namespace UnityEngine.SceneManagement;

public struct Scene {
    public string name;

    public GameObject[] GetRootGameObjects() { return Engine.Objects.ToArray(); }
}

public static class SceneManager {
    public static System.Action<Scene> sceneLoaded;

    public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }

    // Takes effect at the frame's end.
    public static void LoadScene(string sceneName) { Engine.SceneToLoad = sceneName; }
}
