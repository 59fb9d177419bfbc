/*
 * Drives the player's drag and flight. While input is held, the player follows the pointer within
 * maxDragRange of an anchor, but only when the projected point lies below maxYDrag. On release the
 * body turns dynamic and takes the stored velocity. In the air the sprite moves to the "AI"
 * sorting layer and shrinks while rising. Landing on an AI, a grab or an ungrab ends the airborne
 * state. Touch input is added at start whatever the platform.
 */
using UnityEngine;

public class ThrowAction : MonoBehaviour {
    [Header ("Throw Setting")]
    [Range (0, 5)]
    [SerializeField]
    private float maxDragRange = 2f;
    [SerializeField]
    private float originalScaleSize = 8f;
    [Range (0.1f, 1f)]
    [SerializeField]
    private float minScaleSize = 0.1f;
    [Range (0.1f, 1f)]
    [SerializeField]
    private float maxScaleSize = 1f;
    [SerializeField]
    private float maxYDrag = -5f;
    [Header ("Shrink Settings")]
    [SerializeField]
    private float shrinkSpeed = 1f;
    [Header ("Rigidbody Setting")]
    [SerializeField]
    private float gravityScale = 3f;
    [SerializeField]
    private float linearDrag = 1f;

    public Rigidbody2D Rigidbody2d { get; set; }
    private InputReceiver input;
    private SpringJoint2D springJoint;
    private Vector2 previousVelocity;
    private Vector2 anchorPosition;

    public bool isOnAir = false;

    private void OnEnable () {
        EventManager.StartListening<OnInputPlayerHoldedMsg> (OnHoldPlayerListener);
        EventManager.StartListening<OnInputPlayerReleasedMsg> (OnReleasePlayerListener);
        EventManager.StartListening<GrabEvent> (GrabEventListener);
        EventManager.StartListening<UnGrabEvent> (UnGrabEventListener);

    }

    private void OnDisable () {
        EventManager.StopListening<OnInputPlayerHoldedMsg> (OnHoldPlayerListener);
        EventManager.StopListening<OnInputPlayerReleasedMsg> (OnReleasePlayerListener);
        EventManager.StopListening<GrabEvent> (GrabEventListener);
        EventManager.StopListening<UnGrabEvent> (UnGrabEventListener);
    }

    void Start () {
        Rigidbody2d = GetComponent<Rigidbody2D> ();
        SetupInputBasedOnPlatform ();
    }

    private void Update () {
        // Recorded every frame; release and Throw reapply this stored value instead of reading the
        // current velocity.
        previousVelocity = Rigidbody2d.velocity;
        if (isOnAir) {
            ChangeSpriteSortingLayer ();
            ShrinkPlayer ();
        }
    }

    private void ChangeSpriteSortingLayer () {
        var playerSpriteRenderer = GetComponent<SpriteRenderer> ();
        playerSpriteRenderer.sortingLayerID = SortingLayer.NameToID ("AI");
        playerSpriteRenderer.sortingOrder = 1;
    }

    void OnCollisionEnter2D (Collision2D _other) {
        if (_other.gameObject.CompareTag ("AI")) {
            isOnAir = false;
        }
    }

    private void SetupInputBasedOnPlatform () {
        this.gameObject.AddComponent<TouchInputReceiver> ();
        input = GetComponent<InputReceiver> ();
    }

    private void ShrinkPlayer () {
        Vector2 transformScale = transform.localScale;
        Vector2 vectorDirection = Rigidbody2d.velocity.normalized;
        // Only upward motion shrinks the sprite. Normalized y of 1 with shrinkSpeed 1 at 60 fps
        // removes about 0.017 per frame, clamped to minScaleSize..maxScaleSize, and falling never
        // grows it back.
        var valueToAdd = shrinkSpeed * vectorDirection.y * Time.deltaTime;
        if (valueToAdd > 0) {
            transformScale.x -= valueToAdd;
            transformScale.y -= valueToAdd;
            transformScale.x = Mathf.Clamp (transformScale.x, minScaleSize, maxScaleSize);
            transformScale.y = Mathf.Clamp (transformScale.y, minScaleSize, maxScaleSize);
            transform.localScale = transformScale;
        }
    }

    private void OnReleasePlayerListener (EventMessage msg) {
        Rigidbody2d.isKinematic = false;
        Rigidbody2d.velocity = previousVelocity;
        isOnAir = true;
    }

    private void GrabEventListener (EventMessage _msg) {
        isOnAir = false;
    }

    private void UnGrabEventListener (EventMessage _msg) {
        isOnAir = false;
    }

    private Vector2 GetNormalizedInputPosition () {
        // Projects the pointer onto a circle of radius maxDragRange around anchorPosition; a
        // pointer 5 units right with range 2 gives a point 2 units right of the anchor.
        Vector2 offset = (input.GetPosition () - anchorPosition).normalized * maxDragRange;
        return anchorPosition + offset;
    }

    public void OnHoldPlayerListener (EventMessage msg) {
        // The test uses the projected point, not the raw pointer, so the direction from the anchor
        // decides whether dragging happens.
        bool canBeDraged = GetNormalizedInputPosition ().y < maxYDrag;
        if (canBeDraged) {
            float distance = Vector2.Distance (anchorPosition, input.GetPosition ());
            // Within range the player sits on the pointer itself; beyond it, on the projected
            // point at the circle's edge.
            if (distance <= maxDragRange) {
                transform.position = input.GetPosition ();
            } else {
                transform.position = GetNormalizedInputPosition ();
            }
       }
    }

    public void Throw () {
        Rigidbody2d.velocity = previousVelocity;
        isOnAir = true;
    }

    public bool CanBeThrowed () {
        // Counts as thrown when the stored speed is higher than the current one. Together with not
        // airborne and a dynamic body, that makes the method return true.
        bool playerWasThrown = previousVelocity.sqrMagnitude > Rigidbody2d.velocity.sqrMagnitude;
        return !isOnAir && playerWasThrown && !Rigidbody2d.isKinematic;
    }

}
