/*
 * Holds two settable flags: whether the minigame has started and whether it has finished.
 */
using UnityEngine;

public class MinigameController : Controller<MinigameController>
{
    public bool IsGameStarted { get; set; }
    public bool IsGameFinished { get; set; }
}
