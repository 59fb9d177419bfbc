using UnityEngine;

/// <summary>
/// Where the player's input is, in world space; Stopped turns the input off.
/// </summary>
public abstract class InputReceiver : MonoBehaviour
{
    public bool Stopped { get; set; }

    public abstract Vector2 GetPosition();
}
