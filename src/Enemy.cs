using UnityEngine;

/// <summary>
/// Marks a minigame enemy; the enemy messages carry it.
/// </summary>
public class Enemy : MonoBehaviour
{
}
