/*
 * After a release message, shrinks the object each frame toward minScaleSize while keeping it
 * square. The rate is inverse to the current throw strength from PullAndRelease and is doubled for
 * the first speedUpCD seconds after each release.
 */
using UnityEngine;

public class ShrinkOverTime : MonoBehaviour
{
    public Rigidbody2D Rigidbody2d { get; set; }
    [SerializeField]
    private PullAndRelease pullAndRelease;
    private bool playerReleased;
    private float speedUpTime;
    [SerializeField]
    private float shrinkSpeed = 0.5f;
    [Range(0.1f, 1)]
    [SerializeField]
    private float minScaleSize = 0.1f;
    [Range(0.1f, 1)]
    [SerializeField]
    private float maxScaleSize = 1f;
    private float speedupValue = 2f;
    private float speedUpCD = 0.5f;

    public bool PlayerReleased
    {
        get
        {
            return playerReleased;
        }
        set
        {
            playerReleased = value;
        }
    }

    private void OnEnable()
    {
        EventManager.StartListening<OnInputPlayerReleasedMsg>(OnReleasePlayer);
    }

    private void OnDisable()
    {
        EventManager.StopListening<OnInputPlayerReleasedMsg>(OnReleasePlayer);
    }

    private void Awake()
    {
        Rigidbody2d = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if(playerReleased)
        {
            Shrink();
        }
    }

    private void Shrink()
    {
        Vector2 objectSize = transform.localScale;
        // Per second the shrink is shrinkSpeed*6/(|throw|*0.8). With the defaults and a 9100 throw
        // that is 3/7280, about 0.0004. The throw is recomputed each frame from the puller's
        // position.
        float shrinkAmout = Time.deltaTime * shrinkSpeed * 6 / (pullAndRelease.GetThrowDirection().magnitude * 0.8f);
        if (speedUpTime > 0)
        {
            speedUpTime -= Time.deltaTime;
            shrinkAmout *= speedupValue;
        }
        // Shrinking stops once the x scale is at or below the minimum.
        if (objectSize.x > minScaleSize)
        {
            objectSize.x -= shrinkAmout;
            objectSize.y -= shrinkAmout;
            objectSize.x = Mathf.Clamp(objectSize.x, minScaleSize, maxScaleSize);
            objectSize.y = Mathf.Clamp(objectSize.y, minScaleSize, maxScaleSize);
            // Copying the clamped y into x forces a square scale, and any scale above maxScaleSize
            // snaps down to it on the first step.
            objectSize.x = objectSize.y;
            transform.localScale = objectSize;
        }
    }

    private void OnReleasePlayer(EventMessage msg)
    {
        // Each release restarts the boost window at 0.5 seconds.
        speedUpTime = speedUpCD;
        playerReleased = true;
    }
}
