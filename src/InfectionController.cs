/*
 * Keeps an infection flag. Grabbing an infected animal sets it once and fires OnInfected. Grabbing
 * an unprotected human fires only OnInfectHuman, whatever the flag. Setting the flag to false
 * fires nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class InfectionController : MonoBehaviour
{
    [System.Serializable]
    public class  Events
    {
        public UnityEvent OnInfected;
        public UnityEvent OnDesinfected;
        public UnityEvent OnInfectHuman;
    }

    public bool IsInfected { get => isInfected;
        set {
                isInfected = value;
                if (value && events.OnInfected != null)
                    events.OnInfected.Invoke();
            }
    }

    [SerializeField]
    private Events events;

    [SerializeField]
    private bool isInfected = false;

    void OnEnable()
    {
        EventManager.StartListening<OnGrabInfectedAnimalEvent>(OnGrabInfectedAnimal);
        EventManager.StartListening<OnGrabUnprotectedHumanEvent>(OnGrabUnprotectedHuman);
    }

    void OnDisable()
    {
        EventManager.StopListening<OnGrabInfectedAnimalEvent>(OnGrabInfectedAnimal);
        EventManager.StopListening<OnGrabUnprotectedHumanEvent>(OnGrabUnprotectedHuman);
    }

    void OnGrabUnprotectedHuman(EventMessage obj)
    {
        events.OnInfectHuman.Invoke();
    }

    void OnGrabInfectedAnimal(EventMessage obj)
    {
        // The guard keeps OnInfected from firing again on later infected grabs.
        if(!isInfected)
        {
            IsInfected = true;
        }
    }


}
