/*
 * Non-generic panel controller over a required CanvasGroup. Enable and Disable switch alpha,
 * interaction and raycast blocking together and call overridable hooks. The *HUD(CanvasGroup)
 * overloads do the same to any given group but call no hooks. It can also fade alpha, either set
 * from an inverted 0–10 value or lowered over time by a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class HUDController : MonoBehaviour
{
    protected CanvasGroup canvasGroup;

    protected virtual void Awake()
    {
        GetReference();
    }

    public virtual void GetReference()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void Enable()
    {
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
        OnEnabled();
    }
    public void EnableHUD(CanvasGroup _canvasGroup)
    {
        _canvasGroup.alpha = 1;
        _canvasGroup.interactable = true;
        _canvasGroup.blocksRaycasts = true;
    }

    public void Disable()
    {
        canvasGroup.alpha = 0;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
        OnDisabled(); 
    }
    public void DisableHUD(CanvasGroup _canvasGroup)
    {
        _canvasGroup.alpha = 0;
        _canvasGroup.interactable = false;
        _canvasGroup.blocksRaycasts = false;
    }

    public void ToogleVisibility()
    {
        // Fetches the group again first so toggling works even before Awake. State is judged by
        // interactable, not alpha.
        GetReference();

        if (canvasGroup.interactable)
        {
            Disable();
        }
        else
        {
            Enable();
        }
    }

    public void ToogleHUDVisibility(CanvasGroup _canvasGroup)
    {
        if (_canvasGroup.interactable)
        {
            DisableHUD(_canvasGroup);
        }
        else
        {
            EnableHUD(_canvasGroup);
        }
    }

    public void SetInvertedAlpha(int _value)
    {
        // For example, 0 and 3 both give 0.7 after the cap, 5 gives 0.5 and 10 gives 0.
        canvasGroup.alpha = Mathf.Min(0.7f, (10 - _value) / 10f);
    }

    public void StartDecreasingAlpha(float speed)
    {
        StartCoroutine(DecreaseAlpha(speed));
    }

    IEnumerator DecreaseAlpha(float speed)
    {
        while (canvasGroup.alpha > 0)
        {
            // Each frame subtracts deltaTime times speed and clamps at zero, so the loop ends. At
            // speed 2, a fade from 1 takes half a second. The fade uses scaled time, so it stalls
            // while timeScale is 0.
            canvasGroup.alpha = Mathf.Max(0, canvasGroup.alpha -= Time.deltaTime * speed);
            yield return null;
        }
    }

    /// <summary>
    /// Empty hooks that run after Enable and Disable for subclasses to override. The CanvasGroup
    /// overloads do not call them.
    /// </summary>
    public virtual void OnEnabled()
    {
    }
    public virtual void OnDisabled()
    {
    }
}
