/*
 * Public methods meant for UI hooks that forward level restart, loading a named scene and loading
 * the last scene to the LevelManager singleton.
 */
using UnityEngine;

public class ButtonAction : MonoBehaviour
{

    [SerializeField]
    private Events events;

    [System.Serializable]
    public class Events
    {
        public UnityEventInt onLoadLastScene;
    }

    public void RestartLevel()
    {
        Singleton<LevelManager>.Instance.ReloadCurrentScene();
    }

    public void LoadScene(string sceneName)
    {
        Singleton<LevelManager>.Instance.LoadScene(sceneName);
    }

    public void LoadLastScene()
    {
        Singleton<LevelManager>.Instance.LoadLastScene();
    }

}
