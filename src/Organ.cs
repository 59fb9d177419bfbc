/*
 * Fires the OnTakeHit callbacks set in the inspector whenever a collider tagged "Enemy" enters
 * this object's 2D trigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class Organ : MonoBehaviour {
	[SerializeField]
    private UnityEvent OnTakeHit;

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "Enemy" && OnTakeHit != null) {
            OnTakeHit.Invoke();
        }
    }
}
