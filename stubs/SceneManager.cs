// A stand-in for the Unity engine's scene management.
namespace UnityEngine.SceneManagement;

public record struct Scene(int buildIndex, string name);

public static class SceneManager
{
    static (string name, Action create)[] scenes;
    static int active;

    public static void SetBuildSettings(params (string name, Action create)[] buildSettings)
    {
        Engine.objects.Clear();
        Engine.routines.Clear();
        Application.quitRequested = false;
        scenes = buildSettings;
    }

    public static Scene GetActiveScene() => new(active, scenes[active].name);

    public static void LoadScene(string name) => LoadScene(Array.FindIndex(scenes, s => s.name == name));

    /// <summary>
    /// Loads at once here; Unity finishes loading in the next frame.
    /// </summary>
    public static void LoadScene(int buildIndex)
    {
        Engine.objects.RemoveAll(g => !g.kept);
        active = buildIndex;
        scenes[buildIndex].create();
    }
}
