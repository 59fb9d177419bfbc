/*
 * Shows blood progress as a row of images, each with a "Full" animator bool. Each blood change
 * message decides how many images are full. When the last image fills, every image plays "pop" one
 * second later and onPopAll fires. A level of exactly zero clears them all.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BloodHUD : HUD<BloodHUD>
{
    [System.Serializable]
    public class Events {
        public UnityEvent onPop;
        public UnityEvent onPopAll;
    }

    [SerializeField] UnityEngine.UI.Image[] emacias;
    [SerializeField] Events events;

    Animator [] animator;
    bool allPopped = false;

    protected override void Awake()
    {
        base.Awake();
        animator = new Animator[emacias.Length];
        for (int i = 0; i < emacias.Length; i++)
        {
            animator[i] = emacias[i].GetComponent<Animator>();
        }
    }

    private void OnEnable () {
        EventManager.StartListening<OnBloodChangeMsg> (BloodLevelChangedEventListener);
    }

    private void OnDisable () {
        EventManager.StopListening<OnBloodChangeMsg> (BloodLevelChangedEventListener);
    }

    public void BloodLevelChangedEventListener (EventMessage _msg) {
        OnBloodChangeMsg msg = ((OnBloodChangeMsg) _msg);
        if (msg.CurrentBloodLevel == 0) {
            for (int i = 0; i < emacias.Length; i++) {
                emacias[i].GetComponent<Animator> ().SetBool ("Full", false);
            }
        } else {
            // Passes the fraction of the evolve threshold, for example 45 of 100 gives 0.45.
            SetBloodBarValue (msg.CurrentBloodLevel / msg.BloodLevelToEvolve);
        }
    }

    private void SetBloodBarValue (float _value) {
        // With 5 images and 0.45 this is 2.25, so the loop fills indexes 0 and 1. The value is
        // capped at 1, so the index never passes the last image.
        float EmaciasToPop = emacias.Length * Mathf.Min (_value, 1f);

        for (int i = 0; i <= EmaciasToPop - 1f; i++) {
            if (!animator[i].GetBool("Full")) {
                // onPop fires only for images that were not already full, so repeated messages at
                // the same level stay silent.
                events.onPop.Invoke();
            }
            animator[i].SetBool ("Full", true);
            if (i == emacias.Length - 1 && !allPopped) {
                StartCoroutine (PopAllAfterTime (1f));
            }
        }
       
    }

    IEnumerator PopAllAfterTime (float _time) {
        // The flag stays raised through the whole wait, so messages that reach the last image in
        // that second start no second coroutine.
        allPopped = true;
        yield return new WaitForSeconds (_time);
        for (int i = 0; i < emacias.Length; i++) {
            emacias[i].GetComponent<Animator> ().Play ("pop");
        }
        events.onPopAll.Invoke ();
        allPopped = false;
    }
}
