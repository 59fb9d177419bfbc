/*
 * At Start it sets random Euler angles, masked per axis by rotation. Each frame it then moves
 * along its own local axis at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
	public bool gravity;
	public float speed = 30;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;

	Vector3 dir;

	void Start()
	{
		// Choose a random direction at start
		dir = new Vector3(Random.Range(0, 360.0f), Random.Range(0, 360.0f), Random.Range(0, 360.0f));
		// Scaling is componentwise, so the default rotation of (0,0,1) leaves only the z angle
		// random.
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}

	void Update()
	{
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}
