/*
 * Exposes Unity's logging and editor pause as instance methods that inspector events can call.
 */
using UnityEngine;

public class DebugController : MonoBehaviour
{
    public void Log(string msg)
    {
        Debug.Log(msg);
    }

    public void Log(float msg)
    {
        Debug.Log(msg);
    }

    public void Break()
    {
        Debug.Break();
    }
}
