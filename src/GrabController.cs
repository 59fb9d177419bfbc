/*
 * Handles where the thrown player lands. While thrown and not yet grabbed or missed, touching an
 * "AI" tagged object after 0.4 seconds attaches the player to that Grabbable, sends a grab message
 * and schedules an ungrab. Touching a "Ground/" tag while falling instead marks a miss, sets draw
 * order by lane, freezes the body and schedules a reset one second later. Reset restores the
 * position, parent, scale and sorting captured in Awake. The scale is replaced on each evolve
 * message, so resets keep the evolved size.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class GrabController : MonoBehaviour {

    [System.Serializable]
    public class Events {
        public UnityEvent OnInfectHuman;
        public UnityEvent OnGrab;
        public UnityEvent OnHitFloor;
        public UnityEvent OnUnGrab;
        public UnityEvent OnReset;
    }

    [SerializeField]
    private GameState gameState;

    [SerializeField]
    private BoxCollider2D boxCollider2D;

    [SerializeField]
    private Rigidbody2D rigidbody2D;

    [SerializeField]
    private SpriteRenderer spriteRenderer;

    [SerializeField]
    private Events events;

    [SerializeField]
    private float grabbingTime = 3f;

    [SerializeField]
    private float maxYSpeedToGrab = 1f;

    [SerializeField]
    private float chanceToInfect = 30f;

    private Vector3 initialScale;
    private Vector3 initialPosition;
    private Transform initialParent;
    private GameObject jointHolder;
    private int initialSortingOrder;
    private int initialSortingLayerID;

    public bool Missed { get; set; }
    public bool wasThrowed;
    public bool WasThrowed {
        get {
            return wasThrowed;
        }
        set {
            wasThrowed = value;
            // Setting the flag either way also records the time, and a grab needs 0.4 seconds to
            // pass since then.
            timeWhenThrow = Time.time;
        }
    }
    public bool IsGrabbed { get; set; }
    float timeWhenThrow = 0f;

    void Awake () {

        initialScale = this.transform.localScale;
        initialPosition = this.transform.position;
        initialParent = this.transform.parent;
        initialSortingLayerID = spriteRenderer.sortingLayerID;
        initialSortingOrder = spriteRenderer.sortingOrder;
    }

    private void OnEnable () {
        EventManager.StartListening<ResetPlayerEvent> (ResetPlayerEventListener);
        EventManager.StartListening<PlayerEvolvedEvent>(PlayerEvolveEventListener);
    }

    private void OnDisable () {
        EventManager.StopListening<ResetPlayerEvent> (ResetPlayerEventListener);
        EventManager.StopListening<PlayerEvolvedEvent>(PlayerEvolveEventListener);
    }

    private void ResetPlayerEventListener (EventMessage _msg) {
        ResetPlayer ();
    }

    private void PlayerEvolveEventListener (EventMessage _msg) {
        PlayerEvolvedEvent msg = ((PlayerEvolvedEvent) _msg);
        initialScale = msg.CurrentStage.Size;
    }

    private void OnTriggerStay2D (Collider2D _other) {
        // After a grab or a miss, further contacts are ignored until UnGrab and ResetPlayer clear
        // the flags.
        if (!WasThrowed || IsGrabbed || Missed)
            return;
        var goingDown = rigidbody2D.velocity.y <= 0f;
        var ySpeedIsEnough = rigidbody2D.velocity.y <= maxYSpeedToGrab;
        // Slow upward motion still allows a grab, since any vertical speed up to maxYSpeedToGrab
        // (1 by default) passes. The ground branch needs a speed of zero or less.
        if (ySpeedIsEnough && Time.time - timeWhenThrow > 0.4f && _other.gameObject.tag == "AI") {
            var currentAI = _other.GetComponent<Grabbable> ();
            if (currentAI is Mico)
                EventManager.TriggerEvent (new AchievementProgressMsg ("YOUR_ACHIEVEMENT_ID", 1));
            Grab (currentAI);
        } else if (goingDown && _other.gameObject.tag.Contains ("Ground/")) {
            // Close, middle and far ground give sorting orders 1, -1 and -3; any other Ground tag
            // keeps the current order.
            switch (_other.gameObject.tag) {
                case "Ground/Close":
                    spriteRenderer.sortingOrder = 1;
                    break;
                case "Ground/Middle":
                    spriteRenderer.sortingOrder = -1;
                    break;
                case "Ground/Far":
                    spriteRenderer.sortingOrder = -3;
                    break;
            }
            Missed = true;
            if(!gameState.MissedJump)
                gameState.MissedJump = true;
            // tag == ground
            rigidbody2D.velocity = Vector3.zero;
            rigidbody2D.isKinematic = true;
            
            // The reset goes out as a message, so every ResetPlayerEvent listener runs it,
            // including this object's own.
            StartCoroutine (ResetPlayerAfterTime (1f));            
            events.OnHitFloor.Invoke ();
        }
    }

    private void OnCollisionStay2D (Collision2D _other) {
    }

    private IEnumerator ResetPlayerAfterTime (float _timer) {
        yield return new WaitForSeconds (_timer);
        EventManager.TriggerEvent (new ResetPlayerEvent (this.gameObject));
    }

    public void ResetPlayer () {
        Missed = false;
        WasThrowed = false;
        rigidbody2D.isKinematic = false;
        boxCollider2D.isTrigger = false;
        rigidbody2D.gravityScale = 1f;
        rigidbody2D.simulated = true;
        rigidbody2D.isKinematic = true;
        rigidbody2D.velocity = Vector2.zero;
        transform.position = initialPosition;
        transform.parent = initialParent;
        transform.localScale = initialScale;
        spriteRenderer.sortingOrder = initialSortingOrder;
        spriteRenderer.sortingLayerID = initialSortingLayerID;
        events.OnReset.Invoke ();
    }

    void Grab (Grabbable _grabbable) {

        // Protected humans are refused before any state changes, so the throw stays live and later
        // contacts can still grab or miss.
        if(_grabbable is Human && ((Human)_grabbable).IsProtected)
            return;

        IsGrabbed = true;

        var sr = _grabbable.transform.GetChild (0).GetComponent<SpriteRenderer> ();
        // Without a SpriteRenderer on the first child the grab still counts: IsGrabbed stays true
        // and an ungrab is scheduled. No grab message is sent, so no blood is added.
        if (sr == null) {
            Debug.LogError(_grabbable.name + " não possui um gameobject filho com SpriteRenderer");
            StartCoroutine(UnGrabAfterTime(grabbingTime - 0.2f));
            return;
        }
        spriteRenderer.sortingLayerID = sr.sortingLayerID;
        spriteRenderer.sortingOrder = sr.sortingOrder + 1;

        // Moves the player 10 units along z, then parents it to the grabbed object; SetParent
        // keeps the world position.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 10);
        transform.SetParent (_grabbable.transform);
        boxCollider2D.isTrigger = true;
        rigidbody2D.gravityScale = 0f;
        // With simulation off, physics no longer moves the body, so it follows its new parent.
        rigidbody2D.simulated = false;

        _grabbable.Grab (this);
        EventManager.TriggerEvent (new GrabEvent (_grabbable, grabbingTime));
        // The ungrab comes 0.2 seconds before the grab time, 2.8 seconds with the default 3.
        StartCoroutine (UnGrabAfterTime (grabbingTime - 0.2f));

        events.OnGrab.Invoke ();
    }

    public void UnGrab () {
        IsGrabbed = false;
        EventManager.TriggerEvent (new UnGrabEvent ());
        // Every ungrab ends in a reset, sending the player back to its starting position.
        EventManager.TriggerEvent (new ResetPlayerEvent (this.gameObject));
        events.OnUnGrab.Invoke ();
    }

    IEnumerator UnGrabAfterTime (float _time) {
        yield return new WaitForSeconds (_time);
        UnGrab ();
    }
}
