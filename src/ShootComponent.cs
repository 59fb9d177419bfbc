/*
 * Touch-driven cannon: on each new first-finger touch it turns the cannon toward the touch point
 * and fires a pooled bullet. It then waits shotDelay seconds before it accepts another touch.
 * Firing stops once the minigame controller reports the game finished.
 */
using UnityEngine;
using UnityEngine.Events;

public class ShootComponent : MonoBehaviour
{
    [Header("References")]

    [SerializeField]
    private GameObject bulletPrefab;

    [SerializeField]
    private Transform firePoint;

    [SerializeField]
    private Transform cannonCenter;

    [SerializeField]
    private Transform cannon;

    [Header("Rotation Settings")]

    [SerializeField]
    private float rotationSpeed;

    [SerializeField]
    private float maxRotationAngle;

    [SerializeField]
    private float minRotationAngle;

    private float shotTimer;

    [System.Serializable]
    public class Events {
        public UnityEvent OnShoot;
    }

    [SerializeField]
    private Events events;
    private ObjectPooler bulletPool;

    [Header("Shot Settings")]
    [SerializeField]
    private float shotDelay = 0.1f;

    private void Start() {
        // The bullet pool must be an ObjectPooler on this same GameObject.
        bulletPool = GetComponent<ObjectPooler>();    
    }

    void Update()
    {
        if(!Controller<MinigameController>.Instance.IsGameFinished) {
            // While the cooldown runs, the method returns early, so a touch that begins during the
            // cooldown is ignored, not queued.
            if (shotTimer > 0) {
                shotTimer -= Time.deltaTime;
                return;
            }
            if (Input.touchCount > 0)
            {
                // Only the first touch is read, and only in the frame it begins.
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    FindShootDirection(touch.position);
                }
            }
        }
    }

    private void RotateCannon(float angle) {
        var rotation = cannon.localEulerAngles;       
        rotation.z = angle;
        cannon.localEulerAngles = rotation;
    }

    private void FindShootDirection(Vector2 inputPosition) {        
        Vector2 worldPosition = Camera.main.ScreenToWorldPoint(inputPosition);
        Vector2 fireDirection = (worldPosition - (Vector2)cannonCenter.position).normalized;
        // The angle is measured from straight up, with counter-clockwise positive: a touch
        // directly right of the center gives -90, and directly left gives 90.
        float angle = Vector2.SignedAngle(Vector2.up, fireDirection);        
        RotateCannon(angle);
        Shoot(fireDirection);
    }

    private void Shoot(Vector2 direction) {
        shotTimer = shotDelay;
        var bullet = bulletPool.SpawnFromPool(firePoint.position, Quaternion.identity);
        var bulletComponent = bullet.GetComponent<Bullet>();
        // The bullet's heading is taken from the fire point's up axis.
        bulletComponent.Direction = firePoint.up;
        // OnShoot listeners are told of every shot.
        events.OnShoot.Invoke();
    }
}
