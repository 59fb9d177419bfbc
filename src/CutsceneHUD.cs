/*
 * Shows a stage's cutscene as a timed slideshow of sprites in one Image. It starts when a
 * player-evolved event reports a stage change, when requested directly, or for the final cutscene.
 * A coroutine swaps the sprite at every interval. EndCutscene then fires UnityEvents and either
 * hides the HUD or, after the last cutscene, raises a LastCutsceneEndedEvent for the active scene.
 * Skip stops the coroutine and ends the cutscene at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class CutsceneHUD : HUD<CutsceneHUD>
{
    [SerializeField] GameState gameState;
    [SerializeField] Image image;
    [SerializeField] private float cutsceneImageDuration = 1f;

    [SerializeField] Sprite[] lastCutscene;
    [SerializeField] Events events;

    int currentCutsceneIndex;
    bool ChangeLevelAfterCutscene;
    Coroutine cutsceneCO;

    void Start()
    {
        // Only logs the current stage and its name when something needed for playback is missing;
        // nothing is disabled here.
        if (gameState == null || gameState.CurrentStage == null || gameState.CurrentStage.CutsceneImage == null || gameState.CurrentStage.CutsceneImage.Length == 0 || cutsceneImageDuration <= 0)
        {
            Debug.Log(gameState != null ? gameState.CurrentStage : null);
            Debug.Log(gameState != null && gameState.CurrentStage != null ? gameState.CurrentStage.name : null);
        }
    }

    private void OnEnable()
    {
        EventManager.StartListening<PlayerEvolvedEvent>(PlayerEvolvedEventListener);
    }

    private void OnDisable()
    {
        EventManager.StopListening<PlayerEvolvedEvent>(PlayerEvolvedEventListener);
    }

    public void PlayerEvolvedEventListener(EventMessage _msg)
    {
        PlayerEvolvedEvent msg = (PlayerEvolvedEvent)_msg;
        // Plays only when the stage actually changed. The sprites come from the game state's
        // current stage, not from the message.
        if (msg.CurrentStage != msg.OldStage)
        {
            PlayCutscene(gameState.CurrentStage.CutsceneImage, cutsceneImageDuration);
        }
    }

    void PlayCutseneAfterTime(float _time)
    {
        StartCoroutine(DoAfterTime(_time, () => PlayCutscene(gameState.CurrentStage.CutsceneImage, cutsceneImageDuration)));
    }

    public void PlayCutscene()
    {
        if (gameState == null || gameState.CurrentStage == null)
            return;

        PlayCutscene(gameState.CurrentStage.CutsceneImage, cutsceneImageDuration);
    }

    void PlayCutscene(Sprite[] images, float time)
    {
        // The guard checks the current stage's sprites, not images, so even the last cutscene
        // needs the current stage to have a non-empty cutscene.
        if (gameState == null || gameState.CurrentStage == null || gameState.CurrentStage.CutsceneImage == null || gameState.CurrentStage.CutsceneImage.Length == 0)
            return;

        cutsceneCO = StartCoroutine(PlayCutsceneCO(images, time));
        events.cutsceneStarted.Invoke();
    }

    public void PlayLastCutscene()
    {
        // EndCutscene reads and clears this flag, so only this one playback ends with the
        // level-change event.
        ChangeLevelAfterCutscene = true;
        PlayCutscene(lastCutscene, 3f);
    }


    IEnumerator PlayCutsceneCO(Sprite[] sprites, float time = 1.5f)
    {
        // 1.5 is the default, so an explicit 1.5 is also replaced by cutsceneImageDuration, while
        // PlayLastCutscene's 3 is kept.
        if (time == 1.5f)
        {
            time = cutsceneImageDuration;
        }

        currentCutsceneIndex = 0;
        image.sprite = sprites[currentCutsceneIndex];
        EnableHUD();

        // The first sprite shows immediately, then the loop waits before each of the remaining
        // Length-1 sprites and once more after the last. For example, 3 sprites at 1s each take 3s
        // in total.
        for (int i = 0; i < sprites.Length - 1; i++)
        {
            yield return new WaitForSeconds(time);
            currentCutsceneIndex++;
            image.sprite = sprites[currentCutsceneIndex];
        }


        yield return new WaitForSeconds(time);
        EndCutscene();
    }

    private void EndCutscene()
    {
        events.cutsceneEnded.Invoke();

        if (ChangeLevelAfterCutscene)
        {
            ChangeLevelAfterCutscene = false;
            // The active scene's build index is cast straight to EScenes, so build order and enum
            // order must match.
            EScenes CurrentScene = (EScenes)SceneManager.GetActiveScene().buildIndex;
            EventManager.TriggerEvent(new LastCutsceneEndedEvent(CurrentScene));
            events.lastCutsceneEnded.Invoke();
        }
        else
        {
            // Ordinary cutscenes hide the HUD; after the last one the HUD stays visible.
            DisableHUD();
        }
    }

    private IEnumerator DoAfterTime(float _time, Action method)
    {
        yield return new WaitForSeconds(_time);
        method();
    }

    #region Actions

    public void Skip()
    {
        // cutsceneCO stays null until a playback starts, but EndCutscene still runs, so Skip with
        // no cutscene playing still fires cutsceneEnded and hides the HUD.
        if (cutsceneCO != null) StopCoroutine(cutsceneCO);
        EndCutscene();
    }

    #endregion

    /// <summary>
    /// Inspector-assigned callbacks for cutscene start, cutscene end and the end of the final
    /// cutscene.
    /// </summary>
    [Serializable]
    public class Events
    {
        public UnityEvent cutsceneStarted;
        public UnityEvent cutsceneEnded;
        public UnityEvent lastCutsceneEnded;
    }

}
