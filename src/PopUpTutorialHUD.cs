/*
 * Tutorial popup that fires an inspector event when the first-time flag is set, without changing
 * the flag.
 */
using UnityEngine;
using UnityEngine.Events;

public class PopUpTutorialHUD : HUD<PopUpTutorialHUD> {

    [SerializeField] private BoolVariableSO firstTimePlaying;
    [SerializeField] private UnityEvent responseOnTrue;

    public void CheckFirstPlaying()
    {
        if (firstTimePlaying.Value)
        {
            responseOnTrue.Invoke();
        }
    }

}
