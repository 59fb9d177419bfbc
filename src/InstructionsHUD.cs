/*
 * Pages through a list of instruction objects with next, previous and back buttons, showing the
 * page at currentIndex. Next and Previous deactivate the current page, activate the new one and
 * update which buttons show. The back button appears on the last page. CheckFirstTimePlaying opens
 * the parent panel and clears a shared flag, so later calls skip it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InstructionsHUD : MonoBehaviour
{

    [SerializeField] protected BoolVariableSO firstTimePlaying;
    [SerializeField] private GameObject btnNext;
    [SerializeField] private GameObject btnPrevious;
    [SerializeField] private GameObject btnBack;
    [SerializeField] private List<GameObject> instructionList;

    private int currentIndex = 0;

    // Use this for initialization
    public virtual void Start()
    {
        // Start activates page 0 but, unlike ResetInstructions, leaves the other pages as they
        // are.
        instructionList[currentIndex].SetActive(true);
        btnPrevious.SetActive(false);
        btnBack.SetActive(false);
    }

    public virtual void CheckFirstTimePlaying()
    {

        UIActions uIActions = GetComponent<UIActions>();
        if (firstTimePlaying.Value)
        {
            uIActions.ShowPanel(transform.parent.gameObject);
            // Once cleared, the flag stops the panel from opening automatically again until
            // something sets it back to true.
            firstTimePlaying.Value = false;
        }
    }

    /// <summary>
    /// Must not be called on the last page; hiding btnNext on that page keeps the button from
    /// calling it.
    /// </summary>
    public void NextInstruction()
    {
        instructionList[currentIndex].SetActive(false);
        currentIndex += 1;
        instructionList[currentIndex].SetActive(true);

        // With 3 pages, moving from index 1 to 2 reaches Count-1, so Next is hidden and Back is
        // shown.
        if (currentIndex >= instructionList.Count - 1)
        {
            btnNext.SetActive(false);
            btnBack.SetActive(true);
        }
        if (currentIndex > 0)
        {
            btnPrevious.SetActive(true);
        }
    }

    public void PreviousInstruction()
    {
        if (currentIndex <= 0)
        {
            return;
        }
        instructionList[currentIndex].SetActive(false);
        currentIndex -= 1;
        instructionList[currentIndex].SetActive(true);

        // Stepping back always shows Next again. btnBack stays visible, since only
        // ResetInstructions hides it.
        if (currentIndex < instructionList.Count - 1)
        {
            btnNext.SetActive(true);
        }
        if (currentIndex < 1)
        {
            btnPrevious.SetActive(false);
        }

    }

    public void ResetInstructions()
    {
        currentIndex = 0;
        instructionList[0].SetActive(true);
        btnNext.SetActive(true);
        btnPrevious.SetActive(false);
        btnBack.SetActive(false);

        for (int i = 1; i < instructionList.Count; i++)
        {
            instructionList[i].SetActive(false);
        }
    }
}
