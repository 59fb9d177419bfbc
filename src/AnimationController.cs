/*
 * Thin wrapper that sets, clears, flips or rebinds named bool parameters on the Animator of the
 * same object, so events can drive it by parameter name.
 */
using UnityEngine;

[RequireComponent (typeof (Animator))]
public class AnimationController : MonoBehaviour {

    Animator animator;

    private void Awake () {
        animator = GetComponent<Animator> ();
    }

    public void SetBoolOn (string name) {
        animator.SetBool(name, true);
    }

    public void SetBoolOff (string name) {
        animator.SetBool(name, false);
    }

    public void ToggleBool (string name) {
        animator.SetBool(name, !animator.GetBool(name));
    }

    public void ResetAnimator() {
        animator.Rebind();
    }
}
