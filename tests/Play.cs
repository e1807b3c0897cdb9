using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes as a player would.</summary>
public static class Play
{
    static Play() => Example.Register();

    /// <summary>Loads the scene and runs its first frame, with time at normal speed.</summary>
    public static void Load(string scene)
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
        Host.Hold(2);
        Host.heard.Clear();
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Example.Command(command);
        }
    }

    public static GameObject Get(string name) => GameObject.Find(name);

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
