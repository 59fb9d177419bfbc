/*
 * Invokes a UnityEvent with a shared boolean's value when that value matches the expected one, and
 * can do this on Start.
 */
using UnityEngine;
using UnityEngine.Events;

public class ConditionalEvent : MonoBehaviour
{
    [SerializeField] private bool onStart;
    [SerializeField] private BoolVariableSO boolVariable;
    [SerializeField] private UnityEventBool response;
    [SerializeField] private bool onTrue = true;

    private void Start()
    {
        if (onStart)
        {
            Raise();
        }
    }

    public void Raise()
    {
        // With onTrue set, the response fires only when the value is true. With onTrue cleared, it
        // fires only when the value is false, so it then receives false.
        if (onTrue && boolVariable.Value || !onTrue && !boolVariable.Value)
        {
            response.Invoke(boolVariable.Value);
        }
    }

}
