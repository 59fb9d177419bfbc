/*
 * Shows a live score by polling an inspector-assigned object every frame.
 */
using UnityEngine;
using TMPro;

public class ScoreHUD : HUD<ScoreHUD>
{
    [SerializeField] private TextMeshProUGUI score;
    [SerializeField] private Object IscorableComp;

    private IScorable scorable;
    private int currentScore;

    protected override void Awake()
    {
        base.Awake();
        // The field's type is Object, so any Unity object that implements IScorable can be
        // assigned. Anything else leaves the text unchanged.
        if (IscorableComp != null && IscorableComp is IScorable)
        {
            scorable = (IScorable)IscorableComp;
        }
    }

    void Update()
    {
        if (scorable != null)
        {
            score.text = scorable.GetScore().ToString();
        }
    }
}
