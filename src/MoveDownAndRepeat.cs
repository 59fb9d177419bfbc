/*
 * Scrolls an object down at a steady speed and wraps it between two local heights.
 */
using UnityEngine;

public class MoveDownAndRepeat : MonoBehaviour
{
    [SerializeField] private float speed = 1;
    [SerializeField] private float minY = -5;
    [SerializeField] private float maxY = 3;

    private void Update()
    {
        transform.localPosition -= new Vector3(0, speed * Time.deltaTime, 0);

        // Wrapping also resets x and z to 0. With the defaults, y below -5 jumps to 3, and with a
        // negative speed, y above 3 jumps to -5.
        if (transform.localPosition.y < minY)
        {
            transform.localPosition = new Vector3(0, maxY, 0);
        }

        if (transform.localPosition.y > maxY)
        {
            transform.localPosition = new Vector3(0, minY, 0);
        }
    }
}
