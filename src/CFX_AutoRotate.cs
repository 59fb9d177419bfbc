using UnityEngine;

// Simple script to rotate GameObject with custom speed and axis
public class CFX_AutoRotate : MonoBehaviour
{
	public Vector3 rotation;
	public Space space = Space.Self;

	void Update()
	{
		// rotation is in degrees per second; deltaTime keeps the spin frame-rate independent.
		transform.Rotate(rotation * Time.deltaTime, space);
	}
}
