/*
 * A medium-sized human. Grabbing it while unprotected, with a grabber whose InfectionController
 * reports infection, raises OnGrabUnprotectedHumanEvent.
 */
using UnityEngine;

public class Human : Grabbable
{
    [SerializeField]
    private bool isProtected;
    public bool IsProtected { get => isProtected; set => isProtected = value; }

    private void Awake()
    {
        Size = ESize.Medium;
    }

    public override void Grab(GrabController _grabCtrl)
    {
        // The grabber must carry an InfectionController, or the next line dereferences null.
        InfectionController infect = _grabCtrl.GetComponent<InfectionController>();
        if (infect.IsInfected && !IsProtected)
        {
            EventManager.TriggerEvent(new OnGrabUnprotectedHumanEvent());
        }
    }
}
