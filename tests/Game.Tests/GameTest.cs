using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the game: no objects, the assets and scenes of examples/Play made
/// anew, a pinned Random seed and a settings folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Console.SetOut(log);
        NewRun();
    }

    /// <summary>A new process would start with no names kept by DontDestroyOnLoad.</summary>
    protected static void NewRun()
    {
        Engine.Reset();
        ((System.Collections.Generic.List<string>)typeof(DontDestroyOnLoad)
            .GetField("dontDestroyObjects", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
        Random.InitState(7);
        Scenes.Register();
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    protected static void Load(EScenes scene)
    {
        SceneManager.LoadScene((int)scene);
        Engine.Frame();
    }

    /// <summary>From the menu, Jogar: the Silvestre setting, its first frame run.</summary>
    protected static GameObject StartPlaying()
    {
        Load(EScenes.MenuInicial);
        Play("press MenuInicial BtnJogar", "wait 0.1");
        return GameObject.FindObjectOfType<GrabController>().gameObject;
    }

    protected static void Play(params string[] commands)
    {
        foreach (string command in commands) Commands.Run(command);
    }

    /// <summary>Drags below the player and lets go; straight down throws straight up.</summary>
    protected static void Throw(float x = 0, float y = -6) => Play($"touch {x} {y}", "wait 0.1", "release");

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>The setting's walkers give way to one standing still at x, y.</summary>
    protected static T Walker<T>(string prefab, float x = 0, float y = 0.5f) where T : Grabbable
    {
        foreach (AI ai in Object.FindObjectsOfType<AI>()) Object.Destroy(ai.gameObject);
        GameObject walker = Object.Instantiate(Scenes.Prefabs[prefab]);
        walker.transform.position = new Vector3(x, y, 0);
        Inspector.Set(walker.GetComponent<AI>(), "aiActive", false);
        Engine.Frame();
        return walker.GetComponent<T>();
    }

    /// <summary>A component on a new object, its serialized fields set before Awake, as a scene does.</summary>
    protected static T Make<T>(params (string field, object value)[] fields) where T : Component
    {
        T component = null;
        Engine.Build(() =>
        {
            component = new GameObject(typeof(T).Name).AddComponent<T>();
            foreach (var (field, value) in fields) Inspector.Set(component, field, value);
        });
        return component;
    }

    protected static CanvasGroup Panel(string name) => GameObject.Find(name).GetComponent<CanvasGroup>();
}
