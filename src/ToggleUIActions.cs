/*
 * Shows one of two checkmark images to match a Toggle's state. Awake sets them once and a
 * value-changed listener keeps them in sync.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleUIActions : MonoBehaviour
{
    [SerializeField] Image checkMarkOn;
    [SerializeField] Image checkMarkOff;

    Toggle toggle;

    void Awake()
    {
        toggle = GetComponent<Toggle>();

        checkMarkOn.enabled = toggle.isOn;
        checkMarkOff.enabled = !toggle.isOn;

        // The listener is added in code, so it does not appear in the inspector's event list.
        toggle.onValueChanged.AddListener((bool enable)=> {
            checkMarkOn.enabled = enable;
            checkMarkOff.enabled = !enable;
        });

    }
}
