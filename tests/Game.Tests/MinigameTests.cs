/*
 * Loads the minigame scene and checks its first-visit instructions, the cannon's aim and bullets,
 * enemy hits on the organ, the end of the game, and paging through the instruction HUD.
 * Scenes.FirstTimePlaying and Scenes.OrganLife keep their values from one load to the next within
 * a test, so a second load shows the game already started.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MinigameTests : GameTest
{
    [Fact]
    public void Minigame_FirstVisitShowsTheInstructionsTapsFireAndEnemiesHitTheOrgan()
    {
        Load(EScenes.Minigame);
        Assert.Equal(1, Panel("Instrucoes").alpha);
        Assert.False(Scenes.FirstTimePlaying.Value);
        Assert.False(Controller<MinigameController>.Instance.IsGameStarted);
        Play("tap 3 0", "wait 0.5");
        Bullet bullet = Find<Bullet>();
        // A tap at (3, 0) gives the unit direction (0.6, 0.8), and the bullet has moved up past
        // -2.5 half a second later.
        Assert.Equal(new Vector2(0.6f, 0.8f), bullet.Direction);
        Assert.True(bullet.transform.position.y > -2.5f);
        // 323.13 is 360 minus 36.87, the angle whose tangent is 0.6 over 0.8, so the barrel tilts
        // along the bullet's direction.
        Assert.Equal(323.13f, GameObject.Find("Cano").transform.localEulerAngles.z, 1);
        Play("wait 5");
        Assert.Contains("Orgao atingido", log.ToString());

        // This second load in the same run skips the instructions, because the first load cleared
        // FirstTimePlaying.
        Load(EScenes.Minigame);
        Assert.Equal(0, Panel("Instrucoes").alpha);
        Assert.True(Controller<MinigameController>.Instance.IsGameStarted);
    }

    [Fact]
    public void OrganOutOfLife_FinishesTheMinigameAndTheCannonStops()
    {
        Load(EScenes.Minigame);
        // Twelve seconds with no taps lets the enemies bring the organ's life down to 0.
        Play("wait 12");
        Assert.Equal(0, Scenes.OrganLife.Value);
        Assert.Equal(1, Panel("FimDeJogo").alpha);
        Assert.True(Controller<MinigameController>.Instance.IsGameFinished);
        // Once the game is over, a tap fires nothing.
        Play("tap 3 0", "wait 0.5");
        Assert.Null(Find<Bullet>());
    }

    [Fact]
    public void Instructions_PageBetweenBothEnds()
    {
        Load(EScenes.Minigame);
        var hud = Find<InstructionMinigameHUD>();
        var pages = Inspector.Get<List<GameObject>>(hud, "instructionList");
        GameObject next = Inspector.Get<GameObject>(hud, "btnNext"), previous = Inspector.Get<GameObject>(hud, "btnPrevious"),
            back = Inspector.Get<GameObject>(hud, "btnBack");
        // Going back from the first page is a no-op.
        hud.PreviousInstruction();
        Assert.True(pages[0].activeSelf);
        hud.NextInstruction();
        Assert.True(previous.activeSelf);
        // Two Next calls reach the last page, where Next hides and Back shows.
        hud.NextInstruction();
        Assert.Equal((false, false, true), (pages[1].activeSelf, next.activeSelf, back.activeSelf));
        hud.PreviousInstruction();
        Assert.Equal((true, true), (pages[1].activeSelf, next.activeSelf));
        hud.PreviousInstruction();
        Assert.Equal((true, false), (pages[0].activeSelf, previous.activeSelf));
        hud.NextInstruction();
        hud.ResetInstructions();
        Assert.Equal((true, false, false, false), (pages[0].activeSelf, pages[1].activeSelf, previous.activeSelf, back.activeSelf));

        // A press past the last page throws: it is logged as one line and the next command runs.
        Play("press InstrucoesHUD NextInstruction", "press InstrucoesHUD NextInstruction", "press InstrucoesHUD NextInstruction",
            "press InstrucoesHUD ResetInstructions");
        Assert.Contains("Exception: ArgumentOutOfRangeException", log.ToString());
        Assert.True(pages[0].activeSelf);
    }
}
