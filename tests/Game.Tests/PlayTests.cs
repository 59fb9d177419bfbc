/*
 * Plays the settings as a player would. StartPlaying opens Silvestre from the menu, Walker swaps
 * the setting's walkers for one standing walker, and Throw drags below the player and lets go;
 * waits then let physics, grabs and feeding run. The player rests at (0, -4), which several tests
 * use to check a reset. By these asserts, a Capivara feed gives 50 blood, a Mico feed gives 30
 * blood and 10 points, and a LoboGuara feed fills the meter.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The jobs of a setting, played through touches and frames.</summary>
public class PlayTests : GameTest
{
    [Fact]
    public void Throw_DragBelowPlayerAndReleaseLaunchesIt()
    {
        GameObject player = StartPlaying();
        GameObject puller = GameObject.Find("Puxador");
        Play("touch 3 -7", "wait 0.1");
        // The drag point (3, -7) is about 4.24 from the rest point, yet the puller must stay
        // within 2 of it.
        Assert.True(Vector2.Distance(puller.transform.position, new Vector2(0, -4)) <= 2.001f);
        Assert.True(GameObject.Find("Seta").activeSelf);
        Play("release", "wait 0.3");
        Assert.True(player.GetComponent<PullAndRelease>().Realeased);
        Assert.True(player.GetComponent<GrabController>().WasThrowed);
        // The player flies away from the drag side, to negative x, and ends up above -2.
        Assert.True(player.transform.position.y > -2 && player.transform.position.x < 0);
        Assert.True(player.transform.localScale.x < 1);
        Assert.False(GameObject.Find("Seta"));
    }

    [Fact]
    public void ThrowAction_TheOlderControllerFliesOnReleaseUntilAGrab()
    {
        ThrowAction thrower = null;
        Engine.Build(() =>
        {
            // Camera.main finds only a camera tagged MainCamera.
            new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            var go = new GameObject("Jogador");
            go.AddComponent<Rigidbody2D>().isKinematic = true;
            go.AddComponent<SpriteRenderer>();
            thrower = go.AddComponent<ThrowAction>();
        });
        Play("wait 0.1", "tap 0 -6", "wait 0.1");
        Assert.True(thrower.isOnAir);
        Assert.False(thrower.Rigidbody2d.isKinematic);
        // Leaving the ground turns off kinematic so physics moves the body, and raises the sprite
        // to sorting order 1.
        Assert.Equal(1, thrower.GetComponent<SpriteRenderer>().sortingOrder);
        EventManager.TriggerEvent(new GrabEvent(null, 3));
        Assert.False(thrower.isOnAir);
    }

    [Fact]
    public void TutorialPopUp_ShowsOnTheFirstSettingOnlyAndHidesAfterAWhile()
    {
        StartPlaying();
        Assert.Equal(1, Panel("PopUpTutorial").alpha);
        // Time paused by ToggleTimeScale does not count toward hiding the pop-up; once time runs
        // again, the pop-up hides within 3 seconds.
        Play("press BtnPausa ToggleTimeScale", "wait 4");
        Assert.Equal(1, Panel("PopUpTutorial").alpha);
        Play("press BtnPausa ToggleTimeScale", "wait 3");
        Assert.Equal(0, Panel("PopUpTutorial").alpha);
        // Rural is not the first setting, so the pop-up starts hidden.
        Load(EScenes.Game_Rural);
        Assert.Equal(0, Panel("PopUpTutorial").alpha);
    }

    [Fact]
    public void StoppedInput_DragsNothing()
    {
        GameObject player = StartPlaying();
        player.GetComponent<PullAndRelease>().StopInput(true);
        Play("touch 0 -6", "wait 0.1", "release", "wait 0.5");
        // With input stopped, the puller stays at the rest point and nothing is released.
        Assert.Equal(new Vector3(0, -4, 0), GameObject.Find("Puxador").transform.position);
        Assert.False(player.GetComponent<PullAndRelease>().Realeased);
    }

    [Fact]
    public void GrabAndFeed_LandingOnAWalkerFillsTheMeter()
    {
        GameObject player = StartPlaying();
        Capivara capivara = Walker<Capivara>("Capivara");
        Throw();
        Play("wait 1.5");
        Assert.True(player.GetComponent<GrabController>().IsGrabbed);
        // While grabbed, the player is a child of the walker and moves with it.
        Assert.Equal(capivara.transform, player.transform.parent);
        Play("wait 3");
        Assert.False(player.GetComponent<GrabController>().IsGrabbed);
        Assert.Equal(50, player.GetComponent<EvolutionSystem>().CurrentBloodLevel);
        Assert.Equal(new Vector3(0, -4, 0), player.transform.position);
        // At 50 blood, two of the meter's animators show Full.
        Assert.Equal(2, GameObject.Find("BloodHUD").GetComponentsInChildren<Animator>().Count(a => a.GetBool("Full")));
        Assert.Equal("10", GameObject.Find("Pontos").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void GrabAgain_AfterAResetThePlayerCanBeThrownAgain()
    {
        GameObject player = StartPlaying();
        Walker<Mico>("Mico");
        Throw();
        Play("wait 4");
        Throw();
        Play("wait 4");
        // Two Mico feeds give 30 + 30 blood and 10 + 10 points.
        Assert.Equal(60, player.GetComponent<EvolutionSystem>().CurrentBloodLevel);
        Assert.Equal(20, Scenes.GameState.Score);
    }

    [Fact]
    public void Evolve_FullMeterGivesTheNextStageAndItsCutscene()
    {
        GameObject player = StartPlaying();
        Walker<LoboGuara>("LoboGuara");
        Throw();
        Play("wait 4.2");
        Assert.Equal(1, player.GetComponent<EvolutionSystem>().CurrentStage.Id);
        Assert.Equal(Scenes.Stages[1], Scenes.GameState.CurrentStage);
        Assert.Equal(1, Panel("CutsceneHUD").alpha);
        Assert.True(GameObject.Find("Estagio2").GetComponent<UnityEngine.UI.Image>().enabled);
        Assert.False(GameObject.Find("Estagio1").GetComponent<UnityEngine.UI.Image>().enabled);
        // Stage 1 scales the player to 1.3.
        Assert.Equal(new Vector3(1.3f, 1.3f, 1), player.transform.localScale);
        Assert.All(GameObject.Find("BloodHUD").GetComponentsInChildren<Animator>(), a => Assert.Equal("pop", a.playedState));
        Play("wait 2");
        Assert.Equal(0, Panel("CutsceneHUD").alpha);
    }

    [Fact]
    public void Evolve_SkippedCutsceneEndsOnce()
    {
        StartPlaying();
        Walker<LoboGuara>("LoboGuara");
        Throw();
        Play("wait 4.2");
        int ended = 0;
        Inspector.Get<CutsceneHUD.Events>(Find<CutsceneHUD>(), "events").cutsceneEnded.AddListener(() => ended++);
        Play("press CutsceneHUD Skip");
        Assert.Equal(0, Panel("CutsceneHUD").alpha);
        Play("wait 2");
        // Skip hides the cutscene at once, and its end event fires only once, not again when the
        // cutscene's own time runs out.
        Assert.Equal(1, ended);
    }

    /// <summary>A full meter on the last stage finishes the setting, until none is left.</summary>
    [Fact]
    public void FinishSettings_EachFinishedSettingLeadsToAnotherThenVictory()
    {
        // Starting on the last stage with 40 blood lets one LoboGuara feed fill the meter, which
        // finishes the setting instead of evolving the player.
        Scenes.GameState.CurrentStage = Scenes.Stages[2];
        Scenes.GameState.BloodLevel = 40;
        StartPlaying();
        var finished = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 3; i++)
        {
            finished.Add(SceneManager.GetActiveScene().name);
            Walker<LoboGuara>("LoboGuara");
            Throw();
            Play("wait 8");
            // Each finish must lead to a setting not yet played.
            Assert.DoesNotContain(finished, f => f == SceneManager.GetActiveScene().name);
        }
        Assert.Equal(3, finished.Distinct().Count());
        Assert.Equal((int)EScenes.Victory, SceneManager.GetActiveScene().buildIndex);
        Play("wait 0.1", "press BtnMenu LoadScene 01-Menu-Inicial", "wait 0.1");
        Assert.All(GameObject.Find("Cenarios").GetComponentsInChildren<UnityEngine.UI.Image>(), i => Assert.Equal(0, i.color.a));
    }

    [Fact]
    public void Infection_AnInfectedAnimalInfectsThePlayerWhoThenInfectsHumans()
    {
        GameObject player = StartPlaying();
        Walker<Human>("Humano");
        Throw();
        Play("wait 4");
        // An uninfected player does not infect a human.
        Assert.DoesNotContain("Humano infectado", log.ToString());
        // Feeding on this infected Mico passes the infection to the player.
        Walker<Mico>("Mico").IsInfected = true;
        Throw();
        Play("wait 4");
        Assert.True(player.GetComponent<InfectionController>().IsInfected);
        Walker<Human>("Humano");
        Throw();
        Play("wait 1.5");
        Assert.Contains("Humano infectado", log.ToString());
    }

    [Fact]
    public void ProtectedHuman_IsNotGrabbedAndThePlayerFallsToTheGround()
    {
        GameObject player = StartPlaying();
        // A protected human can't be grabbed, so the throw counts as a miss.
        Walker<Human>("HumanoProtegido");
        Throw();
        Play("wait 2");
        Assert.False(player.GetComponent<GrabController>().IsGrabbed);
        Assert.True(player.GetComponent<GrabController>().Missed);
    }

    [Fact]
    public void Miss_LandingOnTheGroundResetsAfterASecondAndBoundsResetToo()
    {
        GameObject player = StartPlaying();
        GrabController grab = player.GetComponent<GrabController>();
        // A walker at x = 8 is off the straight-up path, so the throw lands on the ground.
        Walker<Capivara>("Capivara", 8, -2.5f);
        Throw();
        Play("wait 1.6");
        Assert.True(grab.Missed);
        Assert.True(Scenes.GameState.MissedJump);
        Play("wait 1");
        Assert.False(grab.Missed);
        Assert.Equal(new Vector3(0, -4, 0), player.transform.position);
        Throw();
        Play("wait 0.3");
        // Moving the flying player below the bounds sends it straight back to the rest point, with
        // no one-second wait.
        player.transform.position = new Vector3(0, -7.5f, 0);
        Play("wait 0.1");
        Assert.Equal(new Vector3(0, -4, 0), player.transform.position);
        Assert.False(player.GetComponent<PullAndRelease>().Realeased);
    }

    [Fact]
    public void GroundLanes_SetTheSortingOrderOfTheLaneLandedOn()
    {
        GameObject player = StartPlaying();
        GrabController grab = player.GetComponent<GrabController>();
        Walker<Capivara>("Capivara", 8, -2.5f);
        // Each pair is a landing height and the sorting order expected there: -3 gives 1, -1.5
        // gives -1, and 0 gives -3.
        foreach (var (y, order) in new[] { (-3f, 1), (-1.5f, -1), (0f, -3) })
        {
            // Each pass starts from a reset, then puts the player back into the thrown,
            // physics-driven state before dropping it at the lane height.
            grab.ResetPlayer();
            grab.WasThrowed = true;
            player.GetComponent<Rigidbody2D>().isKinematic = false;
            player.transform.position = new Vector3(0, y, 0);
            Play("wait 0.05");
            Assert.Equal(order, player.GetComponent<SpriteRenderer>().sortingOrder);
        }
    }

    [Fact]
    public void Population_LanesFillAndWalkersTurnAtTheirBounds()
    {
        StartPlaying();
        AI[] walkers = Object.FindObjectsOfType<AI>();
        foreach (float lane in new[] { -2.5f, -1f, 0.5f })
            Assert.InRange(walkers.Count(w => w.transform.position.y == lane && w.GetComponent<Animal>()), 1, 2);
        Assert.Contains(walkers, w => w.GetComponent<Human>()?.IsProtected == true);
        Play("wait 30");
        // After 30 seconds, every walker is still between x = -8.2 and 8.2.
        Assert.All(walkers, w => Assert.InRange(w.transform.position.x, -8.2f, 8.2f));
        Load(EScenes.Game_Rural);
        // Every walker in Rural has a right limit of 7.
        Assert.All(Object.FindObjectsOfType<AI>(), w => Assert.Equal(7, w.MaxRightDistance));
    }

    [Fact]
    public void CameraZoom_AGrabZoomsOnThePlayerAndEasesBack()
    {
        StartPlaying();
        Walker<Capivara>("Capivara");
        Camera camera = Camera.main;
        Throw();
        Play("wait 3");
        float zoomed = camera.orthographicSize;
        Assert.True(zoomed < 4.6f);
        Assert.True(camera.transform.position.y > 0.5f);
        Play("wait 4");
        // Four seconds later, the view has widened by more than 0.1 from its zoomed size.
        Assert.True(camera.orthographicSize > zoomed + 0.1f);
    }
}
