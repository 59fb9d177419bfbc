using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField]
    private float speed = 10f;

    public Vector2 Direction { get; set; }

    /// <summary>
    /// Moves speed units per second along Direction.
    /// </summary>
    private void Update()
    {
        transform.position += (Vector3)(Direction * speed * Time.deltaTime);
    }
}
