using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and hides the scene's panels by name. Instance is the one that ran Awake last.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance { get; private set; }

    [SerializeField]
    private List<CanvasGroup> panels;

    private void Awake()
    {
        Instance = this;
    }

    public void ToggleCanvasGroup(string panelName, bool show)
    {
        CanvasGroup panel = panels.Find(x => x.name == panelName);
        panel.alpha = show ? 1 : 0;
        panel.interactable = show;
        panel.blocksRaycasts = show;
    }
}
