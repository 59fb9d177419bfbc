/*
 * Instruction panel for the minigame. On Start it shows the instructions only on the first play
 * and marks them as seen. On later plays it marks the minigame as started immediately instead.
 */
using UnityEngine;

public class InstructionMinigameHUD : InstructionsHUD
{
    public override void Start()
    {
        base.Start();
        CheckFirstTimePlaying();
    }

    public override void CheckFirstTimePlaying()
    {
        UIActions uIActions = GetComponent<UIActions>();
        if (firstTimePlaying.Value)
        {
            uIActions.ShowPanel(transform.parent.gameObject);
            firstTimePlaying.Value = false;
        }
        else
        {
            Controller<MinigameController>.Instance.IsGameStarted = true;
        }
    }
}
