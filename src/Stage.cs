/*
 * Asset for one growth stage: the animator controller and scale applied to the player, the blood
 * gained from small, medium and big grabs, cutscene sprites and a link to the next stage. Stages
 * form a chain through nextStage. A null link marks the last stage, which EvolutionSystem treats
 * as the end of the cycle.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "Stage", menuName = "Stage")]
public class Stage : ScriptableObject {

    [SerializeField]
    int id;

    [SerializeField]
    protected RuntimeAnimatorController controller;

    [SerializeField]
    protected Stage nextStage;

    [SerializeField]
    protected Vector3 size;

    [SerializeField]
    protected float bloodToSmall;

    [SerializeField]
    protected float bloodToMedium;

    [SerializeField]
    protected float bloodToBig;

    [SerializeField]
    protected Sprite[] cutsceneImage;

    public RuntimeAnimatorController Controller {
        get { return controller; }
    }

    public Stage NextStage {
        get { return nextStage; }
    }

    public Vector3 Size {
        get { return size; }
    }

    public float BloodToSmall {
        get { return bloodToSmall; }
    }

    public float BloodToMedium {
        get { return bloodToMedium; }
    }

    public float BloodToBig {
        get { return bloodToBig; }
    }

    public Sprite[] CutsceneImage {
        get { return cutsceneImage; }
    }

    public int Id {
        get { return id; }
        set { id = value; }
    }
}
