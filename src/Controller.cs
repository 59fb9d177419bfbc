using UnityEngine;

/// <summary>
/// The minigame's name for Singleton.
/// </summary>
public class Controller<T> : Singleton<T> where T : MonoBehaviour
{
}
