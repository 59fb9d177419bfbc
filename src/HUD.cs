/*
 * Generic base class for panels that are shown and hidden through a required CanvasGroup. It has a
 * static per-type Instance that other panels use, as in HUD<MenuInicialHUD>.Instance. Each closed
 * generic type gets its own static field, and a later Awake of the same type replaces it.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class HUD<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;
    public static T Instance
    {
        get
        {
            return _instance;
        }
        private set
        {
            _instance = value;
        }
    }

    protected CanvasGroup thisCanvasGroup;

    protected virtual void Awake()
    {
        Instance = GetComponent<T>();
        GetReference();
    }

    public virtual void GetReference()
    {
        thisCanvasGroup = GetComponent<CanvasGroup>();
    }

    public void EnableHUD()
    {
        thisCanvasGroup.alpha = 1;
        thisCanvasGroup.interactable = true;
        thisCanvasGroup.blocksRaycasts = true;
    }

    public void DisableHUD()
    {
        thisCanvasGroup.alpha = 0;
        thisCanvasGroup.interactable = false;
        thisCanvasGroup.blocksRaycasts = false;
    }

    public void ToogleHUDVisibility()
    {
        // Fetches the CanvasGroup again so toggling works even before Awake. Visibility is judged
        // by interactable, not alpha.
        GetReference();
        if (thisCanvasGroup.interactable)
        {
            DisableHUD();
        }
        else
        {
            EnableHUD();
        }
    }

}
