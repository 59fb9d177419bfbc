/*
 * Thin wrappers that let UI events reach singleton managers. Panels are shown or closed by
 * GameObject name through the UI manager, and scenes load by name, by index or as the last scene.
 * Sign-in, leaderboard and achievement screens go through the play-games manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIActions : MonoBehaviour
{
    
    public void ShowPanel(GameObject go)
    {
        // Only the object's name is passed to the UI manager.
        UIManager.Instance.ToggleCanvasGroup(go.name, true);
    }

    public void ClosePanel(GameObject go)
    {
        UIManager.Instance.ToggleCanvasGroup(go.name, false);
    }

    public void LoadScene(string scene)
    {
        LevelManager.Instance.LoadScene(scene);
    }

    public void LoadScene(int sceneIndex)
    {
        LevelManager.Instance.LoadScene(sceneIndex);
    }

    public void LoadLastScene()
    {
        LevelManager.Instance.LoadLastScene();
    }

    public void ToggleImage(Image image)
    {
        // Flips the image's enabled flag, so repeated calls alternate.
        image.enabled = !image.enabled;
    }


    public void GooglePlaySignIn()
    {
        PlayGamesManager.Instance.SignIn();
    }

    public void GooglePlayShowLeaderBoard()
    {
        PlayGamesManager.Instance.ShowLeaderBoardUI();
    }

    public void GooglePlayShowAchievements()
    {
        PlayGamesManager.Instance.ShowAchievementUI();
    }


}
