/*
 * Forwards two kinds of EventManager messages to Unity's Social API, and offers sign-in and the
 * leaderboard and achievement screens. The listeners are subscribed only while the component is
 * enabled, so messages raised while it is disabled are never reported.
 */
using UnityEngine;

/// <summary>
/// Signs in and shows the service's screens through Social; reports achievement progress and
/// every new high score to the general leaderboard.
/// </summary>
public class PlayGamesManager : Singleton<PlayGamesManager>
{
    private void OnEnable()
    {
        EventManager.StartListening<AchievementProgressMsg>(AchievementProgressListener);
        EventManager.StartListening<OnHighScoreMsg>(HighScoreListener);
    }

    private void OnDisable()
    {
        EventManager.StopListening<AchievementProgressMsg>(AchievementProgressListener);
        EventManager.StopListening<OnHighScoreMsg>(HighScoreListener);
    }

    public void SignIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log(success ? "Google Play: conectado" : "Google Play: falha ao conectar");
        });
    }

    public void ShowLeaderBoardUI()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievementUI()
    {
        Social.ShowAchievementsUI();
    }

    private void AchievementProgressListener(EventMessage _msg)
    {
        // The cast throws InvalidCastException if any other message type reaches this listener.
        AchievementProgressMsg msg = (AchievementProgressMsg)_msg;
        // The callback is empty, so a failed report is neither logged nor retried.
        Social.ReportProgress(msg.Id, msg.Progress, (bool success) => { });
    }

    private void HighScoreListener(EventMessage _msg)
    {
        OnHighScoreMsg msg = (OnHighScoreMsg)_msg;
        Social.ReportScore(msg.HighScore, GPGSIds.leaderboard_pontuao_geral, (bool success) => { });
    }
}
