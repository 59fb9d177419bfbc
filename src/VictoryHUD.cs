/*
 * On Start, writes the game state's final score and high score into two text fields. It does
 * nothing if any of the three references is unassigned.
 */
using UnityEngine;
using TMPro;

public class VictoryHUD : MonoBehaviour {

    // SerialFields

    [SerializeField] GameState gameState;

    [SerializeField] TextMeshProUGUI txtFinalScore;
    [SerializeField] TextMeshProUGUI txtHighScore;

    private void Start()
    {
        if(gameState != null && txtFinalScore != null && txtHighScore != null)
        {
            txtFinalScore.text = gameState.Score.ToString();
            txtHighScore.text = gameState.HighScore.ToString();
        }
    }

}
