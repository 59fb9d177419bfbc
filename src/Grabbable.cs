/*
 * Base for grabbable objects: it holds a size category, and subclasses define how they react when
 * a GrabController grabs them.
 */
using UnityEngine;


public abstract class Grabbable : MonoBehaviour
{
    public ESize Size { get; set; }
    public abstract void Grab(GrabController _grabCtrl);
}
