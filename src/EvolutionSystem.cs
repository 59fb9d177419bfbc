/*
 * Tracks the player's blood level and growth stage, and sends a message each time either property
 * is set. A grab message starts a coroutine that adds blood over the grab time. The amount comes
 * from the current stage for the grabbed object's size. An ungrab message stops that coroutine and
 * checks the threshold. Reaching it resets blood to zero and either advances to the next stage,
 * updating shared game state, animator controller and scale, or signals the end of the cycle on
 * the last stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class EvolutionSystem : MonoBehaviour {

    [System.Serializable]
    public class Events {
        public UnityEvent OnStartGettingBlood;
        public UnityEvent OnStopGettingBlood;
        public UnityEvent endedCicle;
        public UnityEvent OnEvolved;
    }

    Animator animator;

    [SerializeField] GameState gameState;

    [SerializeField] Stage InitialStage;

    [SerializeField] private Events events;

    [SerializeField] private float bloodLevelToEvolve = 100;
    public float CurrentBloodLevel {
        get { return bloodLevel; }
        set {
            bloodLevel = value;
            // Every assignment sends the new level with the threshold, including each per-frame
            // step of the coroutine, and BloodHUD builds its bar from that.
            EventManager.TriggerEvent(new OnBloodChangeMsg(CurrentBloodLevel, bloodLevelToEvolve));
        }
    }
    float bloodLevel;

    public Stage CurrentStage {
        get { return currentStage; }
        set {
            currentStage = value;
            EventManager.TriggerEvent(new OnStageChangeMsg(CurrentStage));
        }
    }
    Stage currentStage;

    IEnumerator AddBlood;

    private void OnEnable () {
        EventManager.StartListening<GrabEvent> (GrabEventListener);
        EventManager.StartListening<UnGrabEvent> (UnGrabEventListener);
    }

    private void OnDisable () {
        EventManager.StopListening<GrabEvent> (GrabEventListener);
        EventManager.StopListening<UnGrabEvent> (UnGrabEventListener);
    }

    private void Start () {
        animator = GetComponent<Animator> ();
        // The stage is assigned before SetStage because SetStage reads its controller and size.
        // Blood is restored from the same game state afterwards.
        CurrentStage = gameState.CurrentStage;
        SetStage ();
        CurrentBloodLevel = gameState.BloodLevel;
    }

    public void GrabEventListener (EventMessage _msg) {
        var msg = ((GrabEvent) _msg);
        // The fill runs 0.75 seconds shorter than the grab, so GrabController's default 3 second
        // grab fills over 2.25 seconds.
        StartAddBlood (msg.Grabbable, msg.GrabbingTime - 0.75f);
    }

    public void UnGrabEventListener (EventMessage _msg) {
        StopAddBlood ();
        CheckBloodLevel ();
    }

    void StartAddBlood (Grabbable _currentGrabbable, float _time) {
        // Only one fill coroutine runs at a time; a new grab stops the one before.
        if (AddBlood != null)
            StopCoroutine (AddBlood);
        AddBlood = AddBloodLevelDuringTime (_currentGrabbable, _time);
        StartCoroutine (AddBlood);
    }

    IEnumerator AddBloodLevelDuringTime (Grabbable _currentGrabbable, float _time) {
        float bloodToAdd = 0;
        float startBloodLevel = CurrentBloodLevel;
        switch (_currentGrabbable.Size) {
            case ESize.Small:
                bloodToAdd = CurrentStage.BloodToSmall;
                break;
            case ESize.Medium:
                bloodToAdd = CurrentStage.BloodToMedium;
                break;
            case ESize.Big:
                bloodToAdd = CurrentStage.BloodToBig;
                break;
        }
        float time = _time;
        // Amounts below 1 skip the start event and the immediate one-point increment.
        if (bloodToAdd >= 1) {
            events.OnStartGettingBlood.Invoke ();
            CurrentBloodLevel++;
            yield return null;
        }
        time--;
        while (time > 0) {
            // Each frame adds the share deltaTime / _time of the stage amount.
            CurrentBloodLevel += bloodToAdd * Time.deltaTime / _time;
            yield return null;
            time -= Time.deltaTime;
        }
        events.OnStopGettingBlood.Invoke ();
        // Pins the level to exactly the start plus the stage amount, whatever the frame steps
        // added. If an ungrab stops the coroutine first, this line never runs.
        CurrentBloodLevel = startBloodLevel + bloodToAdd;
    }

    void StopAddBlood () {
        if (AddBlood != null)
            StopCoroutine (AddBlood);
    }
    public void CheckBloodLevel () {
        // Runs after each ungrab; the threshold is the serialized value, 100 by default.
        if (CurrentBloodLevel >= bloodLevelToEvolve) {
            if (AddBlood != null)
                StopCoroutine (AddBlood);
            CurrentBloodLevel = 0f;
            if (currentStage.NextStage != null) {   
                var oldStage = currentStage;
                // Shared game state moves to the next stage before the evolve message is sent, and
                // CurrentStage changes only after it.
                if(gameState != null)
                    gameState.CurrentStage = currentStage.NextStage;

                // The message carries old and next stage; GrabController reads the second to
                // update the scale it resets to.
                EventManager.TriggerEvent(new PlayerEvolvedEvent(oldStage, currentStage.NextStage));
                events.OnEvolved.Invoke();

                CurrentStage = currentStage.NextStage;
                SetStage ();
            } else {                
                // On the last stage both message arguments are the current stage.
                EventManager.TriggerEvent(new PlayerEvolvedEvent(CurrentStage, currentStage));
                events.endedCicle.Invoke ();
            }
        }
    }

    public void SetStage () {
        animator.runtimeAnimatorController = CurrentStage.Controller;
        transform.localScale = CurrentStage.Size;
    }

}
