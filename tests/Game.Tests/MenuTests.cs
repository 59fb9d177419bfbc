/*
 * Drives the start menu, the settings panel, the sign-in buttons, score keeping, the level pool
 * and the scene buttons, each test on a fresh run from GameTest. Most tests send command strings
 * as a player's presses would, then read panels' CanvasGroup alpha, text fields and the active
 * scene. The settings test calls NewRun partway through, so a second start reads back the file the
 * first one wrote into the test's own data folder. The score and level-pool tests change
 * Scenes.GameState directly and load a scene only to check the Victory screen.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's jobs, the settings file, Google Play, score and scene changes.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void MenuAndCredits_ButtonsSwitchPanelsAndOpenTheSites()
    {
        Load(EScenes.MenuInicial);
        Assert.Equal("Conectar", GameObject.Find("TextoConectar").GetComponent<TextMeshProUGUI>().text);
        Play("press MenuInicial BtnCreditos");
        Assert.Equal(1, Panel("Creditos").alpha);
        Assert.Equal(0, Panel("MenuInicial").alpha);
        Play("press Creditos BtnAbrirSiteMinisterio", "press Creditos BtnAbrirSiteGalmerix", "press Creditos BtnAbrirSiteNORSAREN");
        // Each of the three site buttons writes one line starting with "OpenURL: http" to the
        // captured console, so the count is 3; a button that opened nothing, or opened twice,
        // changes it.
        Assert.Equal(3, log.ToString().Split('\n').Count(l => l.StartsWith("OpenURL: http")));
        Play("press Creditos BtnVoltar", "press MenuInicial BtnAjustes");
        Assert.Equal(0, Panel("Creditos").alpha);
        Assert.Equal(1, Panel("Ajustes").alpha);
        Play("press Ajustes BtnVoltar", "press MenuInicial BtnJogar");
        Assert.Equal("02-Cenario-Silvestre", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Settings_SlidersApplyAtOnceAndSalvarIsReadBackOnTheNextStart()
    {
        Load(EScenes.MenuInicial);
        Dropdown qualities = GameObject.Find("Qualidade").GetComponent<Dropdown>();
        Assert.Equal(QualitySettings.names, qualities.options.Select(o => o.text));
        Play("press MenuInicial BtnAjustes", "set VolumeMusica 0.4", "set VolumeEfeitos 0.6", "set Qualidade 2");
        Assert.Equal(0.4f, Find<SoundManager>().MusicVolume);
        Assert.Equal(0.6f, Find<SoundManager>().SfxVolume);
        // Volumes take effect as soon as the sliders move, but the quality level stays unchanged
        // until Salvar is pressed.
        Assert.NotEqual(2, QualitySettings.GetQualityLevel());
        Play("set SomMusica false");
        Assert.False(Inspector.Get<AudioSource>(Find<SoundManager>(), "musicSource").enabled);
        Play("press Ajustes BtnSalvar");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.True(File.Exists(Path.Combine(dataPath, "gameinfo.json")));

        // NewRun clears the engine and the DontDestroyOnLoad names as a restart would, but it
        // keeps dataPath, so the menu now loads the gameinfo.json that Salvar wrote.
        NewRun();
        Load(EScenes.MenuInicial);
        Assert.Equal(0.4f, Find<SoundManager>().MusicVolume);
        Assert.Equal(0.6f, Find<SoundManager>().SfxVolume);
        Assert.Equal(2, GameObject.Find("Qualidade").GetComponent<Dropdown>().value);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void Settings_WithoutAFileTheDefaultsApply()
    {
        Load(EScenes.MenuInicial);
        // With no gameinfo.json in the fresh data folder, both volumes start at 1 and quality
        // starts at level 0, and loading the menu writes no file.
        Assert.Equal(1, Find<SoundManager>().MusicVolume);
        Assert.Equal(1, Find<SoundManager>().SfxVolume);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.False(File.Exists(Path.Combine(dataPath, "gameinfo.json")));
    }

    [Fact]
    public void Managers_AreKeptAcrossLoadsAndALaterCopyGoes()
    {
        Load(EScenes.MenuInicial);
        LevelManager levelManager = LevelManager.Instance;
        Load(EScenes.Victory);
        Load(EScenes.MenuInicial);
        // The reloaded menu makes its own LevelManager, which must go so that the first one stays
        // the only one.
        Assert.Same(levelManager, LevelManager.Instance);
        Assert.Single(Object.FindObjectsOfType<LevelManager>());
    }

    [Fact]
    public void GooglePlay_SignInShowScreensAndReportProgressAndHighScores()
    {
        Load(EScenes.MenuInicial);
        Play("press ConectarGooglePlay GooglePlaySignIn", "press ConectarGooglePlay GooglePlayShowLeaderBoard",
            "press ConectarGooglePlay GooglePlayShowAchievements");
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("Social: leaderboard shown", log.ToString());
        Assert.Contains("Social: achievements shown", log.ToString());
        Load(EScenes.MenuInicial);
        Assert.Equal("Conectado", GameObject.Find("TextoConectar").GetComponent<TextMeshProUGUI>().text);
        Play("press MenuInicial BtnJogar", "wait 0.1");
        GameObject player = Find<GrabController>().gameObject;
        Walker<Mico>("Mico");
        Throw();
        Play("wait 4");
        // One Mico feed gives 30 blood and a score of 10, and that 10 is what the leaderboard
        // receives.
        Assert.Equal(30, player.GetComponent<EvolutionSystem>().CurrentBloodLevel);
        Assert.Equal(1, Social.Progress["YOUR_ACHIEVEMENT_ID"]);
        Assert.Equal(10, Social.Scores[GPGSIds.leaderboard_pontuao_geral]);
    }

    [Fact]
    public void Score_RaisesItsMessagesFloorsAtZeroAndVictoryShowsIt()
    {
        GameState state = Scenes.GameState;
        int changes = 0, highs = 0;
        System.Action<EventMessage> onChange = m => changes++, onHigh = m => highs++;
        EventManager.StartListening<OnScoreChangedMsg>(onChange);
        EventManager.StartListening<OnHighScoreMsg>(onHigh);
        state.AddToScore(30);
        state.RemoveFromScore(10);
        state.AddToScore(5);
        EventManager.StopListening<OnScoreChangedMsg>(onChange);
        EventManager.StopListening<OnHighScoreMsg>(onHigh);
        // The score goes 30, then 20, then 25, while the high score stays at the 30 reached first;
        // the three calls are expected to raise two change messages and one high-score message.
        Assert.Equal((25, 30, 2, 1), (state.Score, state.HighScore, changes, highs));
        Load(EScenes.Victory);
        Assert.Equal("25", GameObject.Find("PontuacaoFinal").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("30", GameObject.Find("Recorde").GetComponent<TextMeshProUGUI>().text);
        // Removing 50 from 25 leaves 0, not -25.
        state.RemoveFromScore(50);
        Assert.Equal(0, state.Score);
    }

    [Fact]
    public void LevelPool_ShrinksToVictoryAndResetStateRestoresIt()
    {
        GameState state = Scenes.GameState;
        state.SetCompletedLevel(EScenes.Minigame);
        Assert.Equal(3, state.AvaiableLevels.Count);
        state.SetCompletedLevel(EScenes.Game_Silvestre);
        state.SetCompletedLevel(EScenes.Game_Domestico);
        // With two of the three settings done, only Rural is left, so the random pick has one
        // choice; once Rural is done too, the next level is Victory.
        Assert.Equal(EScenes.Game_Rural, state.GetRandomNextLevel());
        state.SetCompletedLevel(EScenes.Game_Rural);
        Assert.Equal(EScenes.Victory, state.GetRandomNextLevel());
        state.CurrentStage = Scenes.Stages[2];
        state.ResetState();
        Assert.Equal(3, state.AvaiableLevels.Count);
        Assert.Equal(Scenes.Stages[0], state.CurrentStage);
    }

    [Fact]
    public void SceneButtons_LoadByNameAndIndexReloadAndGoBack()
    {
        Load(EScenes.MenuInicial);
        Play("press BtnMinigame LoadScene 05-Minigame");
        Assert.Equal((int)EScenes.Minigame, SceneManager.GetActiveScene().buildIndex);
        // Index 5 is the Victory build index, as the assert below shows.
        Play("press InstrucoesHUD LoadScene 5");
        Assert.Equal((int)EScenes.Victory, SceneManager.GetActiveScene().buildIndex);
        // LoadLastScene returns to the scene before the current one: here it goes from Victory
        // back to Minigame, and later from Minigame back to Victory.
        Play("press BtnMenu LoadLastScene");
        Assert.Equal((int)EScenes.Minigame, SceneManager.GetActiveScene().buildIndex);
        Play("press InstrucoesHUD ClosePanel Instrucoes");
        Assert.Equal(0, Panel("Instrucoes").alpha);
        Play("press InstrucoesHUD LoadLastScene");
        Assert.Equal((int)EScenes.Victory, SceneManager.GetActiveScene().buildIndex);
        Object hud = Find<VictoryHUD>();
        Play("press BtnMenu RestartLevel");
        Assert.Equal((int)EScenes.Victory, SceneManager.GetActiveScene().buildIndex);
        // The reload destroyed the old VictoryHUD, and Unity's bool conversion is false for a
        // destroyed object.
        Assert.False(hud);
    }
}
