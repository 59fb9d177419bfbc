/*
 * Highlights the current stage by enabling only the image whose index equals the stage Id. It
 * updates from stage-change events while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class StagesHUD : HUD<StagesHUD> {

    [SerializeField] Image[] imgStages;

    private void OnEnable()
    {
        EventManager.StartListening<OnStageChangeMsg>(OnStageChanged);
    }

    private void OnDisable()
    {
        EventManager.StopListening<OnStageChangeMsg>(OnStageChanged);
    }

    void OnStageChanged(EventMessage obj)
    {
        OnStageChangeMsg msg = (OnStageChangeMsg)obj;

        SetCurrentStage(msg.CurrentStage.Id);
    }

    public void SetCurrentStage(int stageIndex)
    {
        // For example, Id 1 with three images shows only the second image; an Id outside
        // 0..Length-1 disables them all.
        for(int i = 0; i < imgStages.Length; i++) {
            if(stageIndex == i)
            {
                imgStages[i].enabled = true;
            }
            else
            {
                imgStages[i].enabled = false;
            }
        }
    }
}
