/*
 * Moves the object back and forth horizontally between maxLeftDistance and maxRightDistance,
 * mirroring the sprite by negating its x scale on every turn. Awake gives it a random depth, finds
 * the Animator on itself or its first child, and picks a random start direction and speed. Update
 * moves it each frame while aiActive is set, and CheckMoveDirection turns it around once it passes
 * the bound ahead of it. Each turn also picks a new speed and restarts a coroutine that forces
 * another turn after a random delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI : MonoBehaviour
{
    private Animator animator;
    [SerializeField]
    private bool aiActive = true;
    [SerializeField]
    private float minTimeToInvertMoveDirection = 15;
    [SerializeField]
    private float maxTimeToInvertMoveDirection = 20;
    [SerializeField]
    private float minSpeed = 4;
    [SerializeField]
    private float maxSpeed = 7;
    [SerializeField]
    private bool startMovingRight = default;
    [Range(0, 10f)]
    [SerializeField]
    private float maxRightDistance = default;
    public float MaxRightDistance { get => maxRightDistance; set => maxRightDistance = value; }
    [Range(0, -10f)]
    [SerializeField]
    private float maxLeftDistance = default;
    private Vector2 moveDirection;
    private float currentMovSpeed;
    private float CurrentMovSpeed
    {
        get
        {
            return currentMovSpeed;
        }

        set
        {
            currentMovSpeed = value;
            // Animation playback follows move speed, so speed 5 plays at 0.5. Speed must go
            // through this setter, and only after the animator is assigned.
            animator.speed = currentMovSpeed / 10;
        }
    }

    private IEnumerator invertMoveDirectionAfterRandomTime;

    private void Awake()
    {
        // Gives each instance a random z between 0 and 1.
        transform.position = new Vector3(transform.position.x, transform.position.y, Random.Range(0f, 1f));
        if (GetComponent<Animator>())
        {
            animator = GetComponent<Animator>();
        }
        else
        {
            // This fallback needs at least one child, or GetChild throws.
            animator = transform.GetChild(0).GetComponent<Animator>();
        }
        // The inspector value is replaced by a random roll here, before CheckStartDirection reads
        // it.
        startMovingRight = Random.Range(-1f, 1f) > 0;
        CheckStartDirection();
        SetRandomSpeed();
    }

    private void Update()
    {
        if (!aiActive) return;
        Move();
    }

    private void CheckStartDirection()
    {
        if (!startMovingRight)
        {
            moveDirection = Vector2.left;
            // Mirroring on a left start keeps facing consistent with later turns, each of which
            // negates the scale again.
            InvertSprite();
        }
        else
        {
            moveDirection = Vector2.right;
        }
    }

    private void Move()
    {
        // The divisor 6 sets the pace, so a speed of 6 covers one world unit per second.
        transform.Translate(moveDirection * CurrentMovSpeed * Time.deltaTime / 6);
        CheckMoveDirection();
    }

    private void SetRandomSpeed()
    {
        CurrentMovSpeed = Random.Range(minSpeed, maxSpeed);
    }

    private void CheckMoveDirection()
    {
        Vector2 pos = transform.position;
        // Only the bound in the current direction is tested. After a turn, an object still past
        // that bound walks back in without turning again.
        bool moveRight = moveDirection == Vector2.right;
        bool isMovingInInvalidRightDirection = pos.x > maxRightDistance;
        bool isMovingInInvalidLeftDirection = pos.x < maxLeftDistance;
        if (moveRight)
        {
            if (isMovingInInvalidRightDirection)
            {
                InvertMovementDirection();
            }
        }
        else if (isMovingInInvalidLeftDirection)
        {
            InvertMovementDirection();
        }
    }

    private void InvertMovementDirection()
    {
        moveDirection *= -1;
        InvertSprite();
        SetRandomSpeed();
        StartNextInvertTimer();
    }

    private void StartNextInvertTimer()
    {
        // Stopping the pending coroutine keeps only one timed turn queued, because a turn at a
        // bound also restarts the timer.
        if (invertMoveDirectionAfterRandomTime != null) StopCoroutine(invertMoveDirectionAfterRandomTime);
        invertMoveDirectionAfterRandomTime = InvertMoveDirectionAfterRandomTime();
        StartCoroutine(invertMoveDirectionAfterRandomTime);
    }

    private void InvertSprite()
    {
        Vector2 localScale = transform.localScale;
        localScale.x *= -1;
        transform.localScale = localScale;
    }

    private IEnumerator InvertMoveDirectionAfterRandomTime()
    {
        // No timer runs from Awake, so the first timed turn can only follow a turn at a bound.
        yield return new WaitForSeconds(Random.Range(minTimeToInvertMoveDirection, maxTimeToInvertMoveDirection));
        InvertMovementDirection();
    }
}
