/*
 * Keeps objects alive across scene loads and destroys any later object whose name is already in a
 * static list, so only the first object of each name survives.
 */
using System.Collections.Generic;
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    static List<string> dontDestroyObjects = new List<string>();
    private void Awake()
    {
        if (dontDestroyObjects.Contains(gameObject.name))
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        dontDestroyObjects.Add(gameObject.name);
    }
}
