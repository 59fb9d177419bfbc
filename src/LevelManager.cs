using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes and remembers the one active before. When a setting's last cutscene ends, the
/// setting is completed and one of those left loads, or Victory when none is left.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
    [SerializeField]
    private GameState gameState;

    private int lastSceneIndex;

    private void OnEnable()
    {
        EventManager.StartListening<LastCutsceneEndedEvent>(LastCutsceneEndedEventListener);
    }

    private void OnDisable()
    {
        EventManager.StopListening<LastCutsceneEndedEvent>(LastCutsceneEndedEventListener);
    }

    private void LastCutsceneEndedEventListener(EventMessage _msg)
    {
        LastCutsceneEndedEvent msg = (LastCutsceneEndedEvent)_msg;
        gameState.SetCompletedLevel(msg.Scene);
        LoadScene(gameState.GetRandomNextLevel());
    }

    public void LoadScene(string sceneName)
    {
        lastSceneIndex = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(sceneName);
    }

    public void LoadScene(int sceneIndex)
    {
        lastSceneIndex = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(sceneIndex);
    }

    /// <summary>
    /// The build order follows EScenes, so the enum value is the build index.
    /// </summary>
    public void LoadScene(EScenes scene)
    {
        LoadScene((int)scene);
    }

    public void LoadLastScene()
    {
        LoadScene(lastSceneIndex);
    }

    public void ReloadCurrentScene()
    {
        LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
