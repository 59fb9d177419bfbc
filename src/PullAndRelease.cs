/*
 * Slingshot launch. While input is held, a puller object follows the input around the start
 * position, limited to maxDragRange. On release the body turns dynamic and gets an impulse from
 * the puller toward the start. Its collider stays a trigger until the body starts falling. Hold
 * and release arrive as EventManager messages subscribed in OnEnable, which runs after Awake has
 * set up the input.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Rigidbody2D))]
public class PullAndRelease : MonoBehaviour
{
    public Rigidbody2D Rigidbody2d { get; set; }
    public bool Realeased { get; set; }
    [Header("Throw Setting")]
    [SerializeField]
    private BoxCollider2D boxCollider2D;
    [SerializeField]
    private GameObject puller;
    [SerializeField]
    private Events events;
    [Range(0, 5)]
    [SerializeField]
    private float maxDragRange = 2;
    [SerializeField]
    private float maxYDrag = -5;
    [SerializeField]
    private float releaseForce = 1300;
    [SerializeField]
    private float radius = 1.8f;
    private InputReceiver input;
    private Vector2 startPos;
    private Vector2 previousVelocity;
    private bool holding;

    [System.Serializable]
    public class Events
    {
        public UnityEvent OnPrepareThrow;

        public UnityEvent OnThrow;
    }

    private void OnEnable()
    {
        EventManager.StartListening<OnInputPlayerHoldedMsg>(OnHoldingPlayerListener);
        EventManager.StartListening<OnInputPlayerReleasedMsg>(OnReleasePlayerListener);
    }

    private void OnHoldingPlayerListener(EventMessage obj)
    {
        // Hold messages are ignored after release, and only the first hold fires OnPrepareThrow.
        if (Realeased) return;
        if (!holding)
        {
            holding = true;
            events.OnPrepareThrow.Invoke();
        }

        // The clamped point must lie below world y maxYDrag (default -5) for the puller to move at
        // all.
        bool insideYRange = GetNormalizedInputPosition().y < maxYDrag;
        if (insideYRange)
        {
            // Example: start (0,-6), input (0,-10), range 2. Distance 4 exceeds the range, so the
            // puller lands on the circle at (0,-8).
            float distanceFromStart = Vector2.Distance(startPos, input.GetPosition());
            if (distanceFromStart <= maxDragRange)
            {
                puller.transform.position = input.GetPosition();
            }
            else
            {
                puller.transform.position = GetNormalizedInputPosition();
            }
        }
    }

    private void OnReleasePlayerListener(EventMessage obj)
    {
        Release();
    }

    private void OnDisable()
    {
        EventManager.StopListening<OnInputPlayerHoldedMsg>(OnHoldingPlayerListener);
        EventManager.StopListening<OnInputPlayerReleasedMsg>(OnReleasePlayerListener);
    }

    private void Awake()
    {
        startPos = transform.position;
        Rigidbody2d = GetComponent<Rigidbody2D>();
        SetupInputBasedOnPlatform();
    }

    private void Update()
    {
        if (CanEnableCollision())
        {
            EnableCollision();
        }
    }

    public bool CanEnableCollision()
    {
        // The collider turns solid only once the body is released and falling, so it passes
        // through things on the way up.
        return Realeased && Rigidbody2d.velocity.y < 0;
    }

    public void EnableCollision()
    {
        if (boxCollider2D.isTrigger)
        {
            boxCollider2D.isTrigger = false;
        }
    }

    public void Release()
    {
        if (Realeased) return;
        Realeased = true;
        holding = false;
        // Update reverses this trigger setting once CanEnableCollision holds.
        boxCollider2D.isTrigger = true;
        Rigidbody2d.isKinematic = false;
        Rigidbody2d.velocity = previousVelocity;
        Vector2 direction = GetThrowDirection();
        Rigidbody2d.AddForce(direction, ForceMode2D.Impulse);
        events.OnThrow.Invoke();
    }

    public Vector2 GetThrowDirection()
    {
        Vector2 direction = startPos - (Vector2)puller.transform.position;
        // The throw is rotated by x*20/max(0.1,|d|²)*2 degrees. For d=(1,1) that is 1*10*2, so 20
        // degrees. The 0.1 floor keeps very short drags from dividing by nearly zero.
        direction = Quaternion.Euler(0, 0, direction.x * (20 / (Mathf.Max(0.1f, Mathf.Pow(direction.magnitude, 2)))) * 2) * direction;
        // Power is at least 7. For d=(1,1) the squared length 2 gives 4, so 7 applies, for an
        // impulse of 7*1300=9100. For d=(2,2), 8 gives 16. A puller at the start gives a zero
        // direction and no force.
        float powerForce = Mathf.Max(7, direction.sqrMagnitude * 2);
        return direction.normalized * powerForce * releaseForce;
    }

    private Vector2 GetNormalizedInputPosition()
    {
        // Input exactly at the start normalizes to zero and returns the start itself.
        Vector2 offSet = (input.GetPosition() - startPos).normalized * maxDragRange;
        return startPos + offSet;
    }

    private void SetupInputBasedOnPlatform()
    {
        // A touch receiver is always added. input is whichever InputReceiver component
        // GetComponent then finds.
        gameObject.AddComponent<TouchInputReceiver>();

        input = GetComponent<InputReceiver>();
    }

    public void StopInput(bool _value)
    {
        input.Stopped = _value;
    }

    /// <summary>
    /// Moves this object itself toward the input, limited around the start by radius.
    /// </summary>
    void Pull()
    {
        Vector2 inputPosition = input.GetPosition();
        Vector2 newDir = inputPosition - startPos;
        if (newDir.sqrMagnitude > radius)
            newDir = newDir.normalized * radius;
        transform.position = startPos + newDir;
    }
}
