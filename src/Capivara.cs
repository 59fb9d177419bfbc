/*
 * A medium-sized animal; the size is set in Awake.
 */
using UnityEngine;

public class Capivara : Animal
{
    private void Awake()
    {
        Size = ESize.Medium;
    }
}
