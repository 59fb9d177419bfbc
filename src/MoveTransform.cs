/*
 * Moves this object vertically, either by a world-space offset or to a local height computed from
 * an integer level.
 */
using UnityEngine;

public class MoveTransform : MonoBehaviour {

	public float SetYOrganMultiply {
		get;
		set;
	}

	// Use this for initialization
	void Awake(){
		SetYOrganMultiply = 1f;
	}

	public void AddY(float _y){
		transform.position += Vector3.up * _y;
	}

	public void SetYOrganMask(int _y){
		// Height = -1 + (10 - _y) * -0.5 * multiplier. With multiplier 1, _y of 10 gives -1 and _y
		// of 4 gives -4.
		transform.localPosition = new Vector3 (transform.localPosition.x, -1f + (10 - _y)*-0.5f * SetYOrganMultiply , transform.localPosition.z);
	}
}
