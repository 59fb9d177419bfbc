/*
 * Hides the scenario images for levels the player cannot play yet. Start passes the current scene
 * from the game state, and the method then sets each locked level's image fully transparent using
 * the game state's list of available levels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CenarioHUD : MonoBehaviour
{
    [SerializeField] private GameState gameState;
    [SerializeField] List<Image> imgScenarios;

    void Start()
    {
        SetCurrentScenario(gameState.CurrentScene);
    }

    public void SetCurrentScenario(EScenes currentScene)
    {
        List<EScenes> AvaiableLevels = gameState.AvaiableLevels;

        // Images are matched by position: index 0 is Game_Silvestre, 1 is Game_Rural and 2 is
        // Game_Domestico. Images for available levels are left as they are.
        if (imgScenarios.Count > 0)
        {
            if (!AvaiableLevels.Contains(EScenes.Game_Silvestre))
            {
                imgScenarios[0].color = new Color(1, 1, 1, 0);
            }
            if (!AvaiableLevels.Contains(EScenes.Game_Rural))
            {
                imgScenarios[1].color = new Color(1, 1, 1, 0);
            }
            if (!AvaiableLevels.Contains(EScenes.Game_Domestico))
            {
                imgScenarios[2].color = new Color(1, 1, 1, 0);
            }
        }

    }


}
