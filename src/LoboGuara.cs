/*
 * A big animal; the size is set in Awake.
 */
using UnityEngine;

public class LoboGuara : Animal
{
    private void Awake()
    {
        Size = ESize.Big;
    }
}
